using System;
using System.Linq;
using System.Reflection;
using NLog;
using QuabeLor.Core.Utils;

namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// Converte ModelFromViewModel ou  viewModelFromModel
    /// Os tipos de origem e destino tem que ter as proriedades com nomes iguais
    /// </summary>
    public class Mapper
    {

        private static Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Converte um ViewModelFromModel
        /// Ignora automaticamento as propriedades com o atributo NotMapped
        /// </summary>
        /// <typeparam name="VMT">Tipo do ViewModel</typeparam>
        /// <param name="Model">Instancia do Model</param>
        /// <returns>Instancia ddo ViewModel preenchido pelas os valores do Model </returns>
        public static VMT ViewModelFromModel<VMT>(Object Model) where VMT : class, new()
        {

            // The source is read through its runtime type, while the destination uses the static
            // VMT type.
            IReflectionCacheType ModelProperties = ReflectionCache.Get(Model);
            ReflectionCacheType<VMT> ViewModelProperties = ReflectionCache.Get<VMT>();
            VMT Viewdest = new VMT();

            foreach (PropertyInfo pi in ViewModelProperties.Properties)
            {
                if (!NotMapped.Exists(pi))
                {
                    // The column name of the view model property is used to look up the model
                    // property.
                    string ModelPropertyName = ColumnAttribute.GetName(pi);
                    object value = ModelProperties.Get(Model, ModelPropertyName);
                    // Only a plain bool gets a false default for a null value; other value types
                    // receive the null as it is.
                    if (pi.PropertyType == typeof(bool) && value == null)
                        value = false;
                    ViewModelProperties.Set(Viewdest, pi.Name, value);
                }
            }

            return Viewdest;
        }

        /// <summary>
        /// Converte um ViewModelFromModel
        /// Ignora automaticamento as propriedades com o atributo NotMapped
        /// </summary>
        /// <typeparam name="VMT">Tipo do ViewModel</typeparam>
        /// <param name="ViewModel">Instancia do Model</param>
        /// <returns>Instancia ddo ViewModel preenchido pelas os valores do Model </returns>
        public static VMT ViewModelFromModel<VMT>(Object ViewModel, Object Model) where VMT : class
        {
            IReflectionCacheType MCP = ReflectionCache.Get(Model);
            ReflectionCacheType<VMT> VMP = ReflectionCache.Get<VMT>();
            // This cast throws InvalidCastException when ViewModel is not a VMT.
            VMT VM = (VMT)ViewModel;
            foreach (PropertyInfo pi in VMP.Properties)
            {
                if (!NotMapped.Exists(pi))
                {
                    string ModelPropertyName = ColumnAttribute.GetName(pi);
                    object Value = MCP.Get(Model, ModelPropertyName);
                    // Non-nullable value types get default(T), for example 0 for int, so the
                    // setter never receives null for them.
                    if (Value == null && !TypeUtils.IsNullable(pi.PropertyType))
                    {
                        Value = pi.PropertyType.IsValueType ? Activator.CreateInstance(pi.PropertyType) : null;
                    }
                    VMP.Set(VM, pi.Name, Value);
                }
            }
            return VM;
        }


        /// <summary>
        ///  Converte um objeto no tipo passado como argumento(IReflectionCacheTypeMT)
        /// </summary>
        /// <typeparam name="MT">Tipo de retorno do modelo</typeparam>
        /// <param name="ViewModel">Instancia do VIewModel que vai ser convertido</param>
        /// <param name="checkExistance"></param>
        /// <returns>Uma Instancia do tipo de IReflectionCacheTypeMT</returns>
        public static MT ModelFromViewModel<MT>(object ViewModel, bool checkExistance = false) where MT : class, new()
        {
            var M = ReflectionCache.Get<MT>();
            var VM = ReflectionCache.Get(ViewModel);
            var model = new MT();
            foreach (var pi in VM.Properties)
            {
                if (!NotMapped.Exists(pi))
                {
                    // With checkExistance the match is on the column name, the same name the
                    // write below uses.
                    if (!checkExistance || (checkExistance && M.Properties.Any(p => p.Name == ColumnAttribute.GetName(pi))))
                    {
                        // The view model name is mapped onto the model column name, the reverse of
                        // ViewModelFromModel.
                        var colname = ColumnAttribute.GetName(pi);
                        M.Set(model, colname, VM.Get(ViewModel, pi.Name));
                    }
                }
            }
            return model;
        }

        public static object ModelFromViewModel(Type modelType, object ViewModel)
        {
            var MC = ReflectionCache.Get(modelType);
            var VMC = ReflectionCache.Get(ViewModel);
            var model = MC.New();
            foreach (var pi in VMC.Properties)
            {
                // Unlike the generic overload, read-only properties are skipped here.
                if (!NotMapped.Exists(pi) && !ReadOnlyAttribute.Exists(pi))
                {
                    var colname = ColumnAttribute.GetName(pi);
                    MC.Set(model, colname, VMC.Get(ViewModel, pi.Name));
                }
            }
            return model;
        }

        /// <summary>
        /// This writes into an existing model instead of creating one, with the same filtering as
        /// ModelFromViewModel(Type, object).
        /// </summary>
        public static void SetModelFromViewModel(object model, object ViewModel)
        {
            var MC = ReflectionCache.Get(model);
            var VMC = ReflectionCache.Get(ViewModel);

            foreach (var pi in VMC.Properties)
            {
                if (!NotMapped.Exists(pi) && !ReadOnlyAttribute.Exists(pi))
                {
                    var colname = ColumnAttribute.GetName(pi);
                    MC.Set(model, colname, VMC.Get(ViewModel, pi.Name));
                }
            }

        }
    }
}
