/*
 * Drives operations on a CashDro cash machine through its HTTPS web service. Each public method
 * names an operation and builds a query string, sends it through commm as a GET, and turns the
 * JSON reply's code and data pair into a Result. Start returns the new operation id, and the other
 * methods take that id. Every public method blocks on commm's task through .Result. CashDroResult,
 * Response and SaleRequest are plain data holders.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using QuabeLor.Core.Types;
using Newtonsoft.Json;

namespace QuabeLor.Core.Hardware.MoneyReaders.CashDro
{
    public class CashDroClient
    {
        /// <summary>
        /// Login and connection values are set once by the constructor; _posuser holds the operator
        /// number as text for the query string.
        /// </summary>
        string _ip, _name, _password, _posuser;
        long _posID;
        /// <summary>
        /// Only stores the values; nothing is sent until an operation method runs.
        /// </summary>
        public CashDroClient(string ip, string name, string password, long postoID, long operadorProcesso)
        {
            _ip = ip;
            _name = name;
            _password = password;
            _posuser = operadorProcesso.ToString();
            _posID = postoID;
        }

        /// <summary>
        /// amount is sent as JSON, so 500 becomes parameters={"amount":500}. Code 1 means data
        /// holds the operation id, which is parsed to long; long.Parse throws if that text is not
        /// numeric. Any other code returns data as the error text.
        /// </summary>
        public Result<long> Start(CashDroOperationType type, int amount)
        {
            Result<Response> r = commm("startOperation", $"&type={(int)type}&posid={_posID}&posuser={_posuser}&parameters={JsonConvert.SerializeObject(new { amount })}").Result;
            if (r.Ok)
            {
                if (r.Value.code == 1)
                    return Result.NewOk<long>(long.Parse(r.Value.data));
                else
                    return Result.Error<long>(r.Value.data);
            }
            else
                return Result.Error<long>(r.Message);
        }

        /// <summary>
        /// Only code 1 counts as success; a transport or HTTP failure returns commm's error Result
        /// unchanged.
        /// </summary>
        public Result Acknowledge(long operationID)
        {
            Result<Response> r = commm("acknowledgeOperationId", $"&operationId={operationID}").Result;
            if (r.Ok)
            {
                if (r.Value.code == 1)
                    return Result.NewOk("");
                else
                    return Result.Error(r.Value.data);
            }
            else
                return r;
        }

        /// <summary>
        /// Unlike Start, any code of 1 or more counts as success, and data is itself a JSON string
        /// that is deserialized into AskResponse. Failures still carry an empty AskResponse along
        /// with the message.
        /// </summary>
        public Result<AskResponse> Ask(long operationID)
        {
            Result<Response> r = commm("askOperation", $"&operationId={operationID}").Result;
            if (r.Ok)
            {
                if (r.Value.code >= 1)
                {
                    AskResponse ret = JsonConvert.DeserializeObject<AskResponse>(r.Value.data);
                    return Result<AskResponse>.NewOk(ret, "");
                }
                else
                    return Result.Error<AskResponse>(new AskResponse(), r.Value.data);
            }
            else
                return Result.Error<AskResponse>(new AskResponse(), r.Message);
        }

        /// <summary>
        /// type is sent as its integer value; like Ask, any code from 1 up counts as success.
        /// </summary>
        public Result Finish(long operationID, CashDroFinishType type)
        {
            Result<Response> r = commm("finishOperation", $"&operationId={operationID}&type={(int)type}").Result;
            if (r.Ok)
            {
                if (r.Value.code >= 1)
                {
                    return Result.NewOk("");
                }
                else
                    return Result.Error(r.Value.data);
            }
            else
                return r;
        }

        /// <summary>
        /// Sends setOperationImported for the id; only code 1 counts as success.
        /// </summary>
        public Result Set(long operationID)
        {
            Result<Response> r = commm("setOperationImported", $"&operationId={operationID}").Result;
            if (r.Ok)
            {
                if (r.Value.code == 1)
                    return Result.NewOk("");
                else
                    return Result.Error(r.Value.data);
            }
            else
                return r;
        }

        /// <summary>
        /// Sends one GET and wraps the outcome. An HTTP success yields the parsed Response, a
        /// non-success status yields the status name as the error, and any exception yields its
        /// message. Whether the code in the reply means success is left to the caller.
        /// </summary>
        async Task<Result<Response>> commm(string operation, string param)
        {
            // Aceita certificados válidos e o certificado do próprio equipamento, apenas para o seu endereço
            RemoteCertificateValidationCallback validation = (sender, cert, chain, sslPolicyErrors) =>
            {
                // Certificates with no policy errors pass. Any other certificate is accepted only
                // when the request's host, or its host:port Authority, equals _ip, so _ip may also
                // include a port.
                if (sslPolicyErrors == SslPolicyErrors.None)
                    return true;
                // A sender that is not an HttpWebRequest is rejected, because there is no request
                // URI to compare.
                HttpWebRequest request = sender as HttpWebRequest;
                return request != null
                    && (string.Equals(request.RequestUri.Host, _ip, StringComparison.OrdinalIgnoreCase)
                        || string.Equals(request.RequestUri.Authority, _ip, StringComparison.OrdinalIgnoreCase));
            };
            try
            {
                // The check is combined with the process-wide callback and removed again in
                // finally, so it applies only while this call runs.
                ServicePointManager.ServerCertificateValidationCallback += validation;

                // Defina a URL que deseja acessar
                string url = $"https://" + _ip + "/Cashdro3WS/index.php?operation="+operation+"&name="+_name+"&password="+_password+param;

                // Crie uma instância de HttpClient; o WebRequestHandler aplica a validação acima
                // ao pedido (em Mono, o handler por omissão ignora-a)
                using (HttpClient client = new HttpClient(new WebRequestHandler { ServerCertificateValidationCallback = validation }))
                {
                    // Faça a requisição GET
                    HttpResponseMessage response = await client.GetAsync(url);

                    // Verifique se a resposta foi bem-sucedida (código de status 200)
                    if (response.IsSuccessStatusCode)
                    {
                        // Leia o conteúdo da resposta como uma string
                        string responseBody = await response.Content.ReadAsStringAsync();

                        // Imprima o conteúdo da resposta
                        Console.WriteLine("Resposta bem-sucedida: " + responseBody);
                        // A body that is not valid JSON throws here and ends in the catch below as
                        // an error Result.
                        return Result.NewOk<Response>(JsonConvert.DeserializeObject<Response>(responseBody));
                    }
                    else
                    {
                        // Imprima o código de status se a requisição não for bem-sucedida
                        Console.WriteLine($"Erro na requisição: {response.StatusCode}");
                        // The status name becomes the error text, so HttpStatusCode.NotFound gives
                        // "NotFound".
                        return Result.Error<Response>(response.StatusCode.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                // Capture e imprima a exceção em caso de erro na requisição
                Console.WriteLine("Erro na requisição: " + e.Message);
                // Network, TLS and parsing exceptions all end here, with the exception message as
                // the error text.
                return Result.Error<Response>(e.Message);
            }
            finally
            {
                // Runs after a success, an error status or an exception alike, and removes the
                // check added above.
                ServicePointManager.ServerCertificateValidationCallback -= validation;
            }
        }
    }


    /// <summary>
    /// Holds an operation's outcome: the message, the totals in and out, the operation id, a print
    /// flag and the raw data.
    /// </summary>
    public class CashDroResult
    {
        public string Message { get; set; }
        public decimal Total { get; set; }
        public decimal TotalIn { get; set; }
        public decimal TotalOut { get; set; }
        public long OperationID { get; set; }
        public bool PrintTroco { get; set; }
        public string Data { get; set; }

    }

    /// <summary>
    /// The shape of every reply commm parses. code is what each method checks, and data holds an
    /// id, error text or nested JSON depending on the operation.
    /// </summary>
    public class Response
    {
        public int code
        {
            get; set;
        }

        public string data
        {
            get; set;
        }
    }

    public class SaleRequest
    {
        public SaleRequest()
        {

        }
    }
}
