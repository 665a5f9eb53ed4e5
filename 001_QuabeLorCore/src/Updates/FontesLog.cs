/*
 * Four log sources numbered 1 to 4; zero names none.
 */
namespace QuabeLor.Core.Updates
{
  public enum FontesLog
  {
    CheckerService = 1,
    UpdaterService = 2,
    Migration = 3,
    Updater = 4
  }
}
