namespace LatNavNet
{
    /// <summary>
    /// Base of the pop-up alerts: a form drawn partly see-through, so the work under it stays
    /// visible.
    /// </summary>
    public class BaseTransparentForm : FormBase
    {
        public BaseTransparentForm(bool manageWindowState) : base(manageWindowState)
        {
            Opacity = 0.85;
        }
    }
}
