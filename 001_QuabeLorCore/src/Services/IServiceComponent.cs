namespace QuabeLor.Core.Services
{
    /// <summary>
    /// Interface responsavel por controlar os serviços Quabelor
    /// </summary>
    public interface IServiceComponent
    {
        /// <summary>
        /// Nome do serviço
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Função responsável por iniciar o serviço
        /// </summary>
        void Start();

        /// <summary>
        /// Reports whether the service is currently started.
        /// </summary>
        bool Running { get; }

        /// <summary>
        /// Função responsável por parar o serviço
        /// </summary>
        void Stop();
    }
}
