/*
 * Holds fixed exception message texts for the interactivity actions; the first two are format
 * strings whose {0} and {1} are filled by string.Format, the third has no placeholders.
 */
namespace Valnebex.Web.Silverlight.Core.Resources
{
    /// <summary>
    /// The messages of the exceptions that the interactivity actions throw.
    /// </summary>
    internal static class ExceptionStringTable
    {
        internal static string GoToStateActionStateChangeFailed
        {
            get { return "Cannot change the state of {0} to {1}."; }
        }

        internal static string GoToStateActionTargetHasNoStateGroups
        {
            get { return "{0} has no visual state groups."; }
        }

        internal static string InvokeActionCommandMustBeHostedOnFrameworkElementExceptionMessage
        {
            get { return "InvokeCommandAction must be hosted on a FrameworkElement."; }
        }
    }
}
