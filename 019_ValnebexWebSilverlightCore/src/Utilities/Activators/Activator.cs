namespace Valnebex.Web.Silverlight.Core.Utilities.Activators
{
    /// <summary>
    /// One step of the start-up that ActivatorsManager runs in turn: it starts its work in Activate
    /// and tells its end, with the result, through Activated.
    /// </summary>
    public abstract class Activator
    {
        public delegate void ActivatedEventHandler(bool bResult);

        public event ActivatedEventHandler Activated;

        public abstract void Activate();

        protected void RaiseActivated(bool bResult)
        {
            ActivatedEventHandler handler = Activated;
            if (handler != null)
            {
                handler(bResult);
            }
        }
    }
}
