/*
 * Names one dynamic setting with a default value, and the generic subclass carries the value type
 * and returns DefaultValue as Default.
 */
namespace DRANEREL.Application.AppSettings
{
    public abstract class FormSetting
    {
        public string Name { get; set; }
        public virtual object Default { get; set; }
        
    }

    public class FormSetting<T>: FormSetting
    {
        public T DefaultValue { get; set; }

        public override object Default => DefaultValue;
    }
}
