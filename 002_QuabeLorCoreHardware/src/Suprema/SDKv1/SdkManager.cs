/*
 * Holds one process-wide SdkInstance, built the first time Instance is read. The factory checks
 * for the SDK DLL, loads it and runs BS_InitSDK, logging and returning null on any failure. Lazy
 * caches that null too, so after one failed load Instance stays null for the rest of the process.
 */
using System;
using NLog;
using System.IO;

namespace QuabeLor.Core.Hardware.Suprema.SDKv1
{
    public sealed class SdkManager
    {
        static Logger Log= LogManager.GetCurrentClassLogger();

        private static readonly Lazy<SdkInstance> lazyInstance = new Lazy<SdkInstance>(
            () =>
            {
                // The name is relative, so File.Exists resolves it against the current working
                // directory.
                string dll = "BS_SDK.dll";
            
                if (!  File.Exists(dll))
                {
                    Log.Error("BS_SDK.dll não encontrada em " + dll);
                    return null;
                }
                else
                {
                    Log.Debug($"Criar instancia de {dll}");

                    SdkInstance sample;

                    try
                    {
                        sample = new SdkInstance(dll);
                        int result = sample.BS_InitSDK();

                        // Any nonzero init result counts as failure.
                        if (result != 0)
                        {
                            Log.Error($"Falha ao inicializar a BioStar SDK. Código de erro: {result}");
                            return null;
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Error(e);
                        return null;
                    }
                    Log.Debug($"Criada instancia de {dll}");
                    return sample;
                }
            });

        public static SdkInstance Instance
        {
            get
            {
                return lazyInstance.Value;
            }
        }

        private SdkManager()
        {
        }
        /// <summary>
        /// Checks IsValueCreated first so disposing never triggers a load, and skips a null
        /// instance. The Lazy keeps the disposed object, so Instance still returns it afterwards.
        /// </summary>
        public static void DisposeInstance()
        {
            if (lazyInstance.IsValueCreated)
            {
                lazyInstance.Value?.Dispose();
            }
        }
    }
}
