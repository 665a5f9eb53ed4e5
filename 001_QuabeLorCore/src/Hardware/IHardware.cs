/*
 * Device contract: ID, read-only type code, port name and activation code, plus Start and Stop
 * calls.
 */
namespace QuabeLor.Core.Hardware
{
    public interface IHardware
    {
        long ID { get; set; }
        int Tipo { get; }

        string PortName { get; set; }

        string CodigoAtivacao { get; set; }

        void Start();
        void Stop();
    }
}
