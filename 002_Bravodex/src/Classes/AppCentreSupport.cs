/*
 * Holds a single string constant, AppID, for App Center configuration.
 */
namespace Bravodex.Classes
{
  public class AppCentreSupport
  {
    public const string AppID = "YOUR_APP_CENTER_APP_ID";
  }
}
