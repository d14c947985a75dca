// STAND-IN: the product checks the password against the current user's Windows logon, a sign-in
// service these machines do not have. This stand-in refuses every password, so a run-as-user schedule
// is imported as one that runs only while the user is logged on.
namespace Scheduler
{
    public partial class Schedule
    {
        public static bool ValidateCurrentWinUserCredentials(string password)
        {
            return false;
        }
    }
}
