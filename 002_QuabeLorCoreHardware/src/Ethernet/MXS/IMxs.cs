/*
 * Contract turning a message string into a Command and a Command into an answer.
 */
namespace QuabeLor.Core.Hardware.Ethernet.MXS {
    interface IMxs {
        Command AccessMessageFromString(string msg, bool serial);

        string AccessAnswer(Command msg);
    }
}
