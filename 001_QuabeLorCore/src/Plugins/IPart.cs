/*
 * A part exposing its IPlugin through a read-only property.
 */
namespace QuabeLor.Core.Plugins
{
    public interface IPart
    {
        IPlugin Plugin { get; }
    }
}
