/*
 * Base class for scheduled tasks. Subclasses call Parametro and Periodicidade to fill two private
 * lists, which GetParameters and GetPeriodicidades expose. Execute holds each task's own work and
 * reports the outcome as a Result.
 */
using QuabeLor.Core.Types;
using QuabeLor.Core.Utils;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;

namespace QuabeLor.Core.TaskScheduler
{
    public abstract class BaseTask : ITask
    {
        private List<System.Reflection.PropertyInfo> Parameters = new List<System.Reflection.PropertyInfo>();
        private List<Periodicity> Periodicidades = new List<Periodicity>();

        /// <summary>
        /// This returns the live list rather than a copy, so callers can change the registered
        /// parameters.
        /// </summary>
        public List<System.Reflection.PropertyInfo> GetParameters() { return Parameters; }
        /// <summary>
        /// This takes a lambda such as () =&gt; SomeProperty and stores the PropertyInfo it
        /// selects. Nothing checks for duplicates, so registering a property twice lists it twice.
        /// </summary>
        protected void Parametro<TValue>(Expression<Func<TValue>> selector)
        {
            var prop = ExpressionUtils.GetProperty(selector);
            Parameters.Add(prop);
        }

        public List<Periodicity> GetPeriodicidades() { return Periodicidades; }
        protected void Periodicidade(Periodicity periodicidade)
        {
            Periodicidades.Add(periodicidade);
        }


        public Logger Log { get; set; }

        public BaseTask()
        {
            // Each task gets this logger by default; because Log is settable, it can be replaced
            // after construction.
            Log = LogManager.GetCurrentClassLogger();
        }

        public string Name { get; set; }
        public string Chave { get; set; }
        public long ID { get; set; }
        public bool? Visivel { get; set; }
        public bool? Ativo { get; set; }
        public bool NaoCorreGalmelioSige { get; set; }
        public bool Sistema { get; set; }
        public DateTime? LastRun { get; set; }

        public abstract Result Execute();
    }
}
