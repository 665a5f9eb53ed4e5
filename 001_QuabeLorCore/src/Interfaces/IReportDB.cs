/*
 * Report database operations: license values and the AnoLetivoID, report file name by ID, culture
 * and parameter values as strings, report sync, custom signatures, checks of available values for
 * a parameter, an optional entity ID setter and an IsQuabelor check.
 */
using QuabeLor.Core.Models;
using QuabeLor.Core.Types;
using System.Collections;
using System.Collections.Generic;

namespace QuabeLor.Core.Interfaces
{
    /// <summary>
    /// Opreacoes de acesso a base de dados para relatorios
    /// </summary>
    public interface IReportDB
    {
        string LicenseSysID { get; }
        string LicenseStatus { get; }
        long AnoLetivoID { get; }
        string GetReportFileName(long ID);

        string GetReportCulture();

        string GetParameterValue(string parameter);

        Result SyncReports();

        List<AssinaturaTipoCustom> GetAssinaturasCustom();

        List<NamedItemSelection<long, long>> CheckAvailableValues(IEnumerable availableValues, string parameterName);

        void SetEntidadeID(long? entidadeID);

        bool IsQuabelor();
    }
}
