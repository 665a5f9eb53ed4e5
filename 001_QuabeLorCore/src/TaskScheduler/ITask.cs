/*
 * Scheduled task contract: name, key and ID, nullable Visivel and Ativo flags,
 * NaoCorreGalmelioSige and Sistema flags, LastRun time, Execute returning a Result, parameters as
 * a PropertyInfo list, and Periodicity entries.
 */
using QuabeLor.Core.Types;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace QuabeLor.Core.TaskScheduler
{
    public interface ITask
    {
        string Name { get; set; }
        string Chave { get; set; }
        long ID { get; set; }
        bool? Visivel { set; get; }
        bool? Ativo { set; get; }
        bool NaoCorreGalmelioSige { set; get; }
        bool Sistema { get; set; }
        DateTime? LastRun { get; set; }

        Result Execute();

        List<PropertyInfo> GetParameters();

        List<Periodicity> GetPeriodicidades();
    }
}
