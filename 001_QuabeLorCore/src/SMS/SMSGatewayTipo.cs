/*
 * Three SMS gateways numbered 1 to 3; zero names none.
 */
namespace QuabeLor.Core.SMS
{
    public enum SMSGatewayTipo
    {
        USendIt = 1,
        SMSExpress = 2,
        SMSPro = 3
    }
}
