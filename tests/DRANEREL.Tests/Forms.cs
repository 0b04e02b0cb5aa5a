using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DRANEREL.Tests
{
    /// <summary>
    /// What the program tests do to the programs' forms from outside: read a form's (non-public)
    /// field, run one of its methods or handlers, let the message loop run, walk its controls, and
    /// read a message box's text.
    /// </summary>
    public static class Forms
    {
        /// <summary>The object's field of that name, public or not.</summary>
        public static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);

        /// <summary>
        /// Runs one of the program's own (non-public) methods or handlers; an async one is waited
        /// for with the messages pumped, as the program's message loop would.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            var type = target as Type ?? target.GetType();
            var result = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(target is Type ? null : target, args);
            var task = result as Task;
            if (task == null) return result;
            PumpUntil(() => task.IsCompleted);
            task.Wait();
            return task.GetType().GetProperty("Result")?.GetValue(task);
        }

        /// <summary>Pumps messages until the condition holds (at most a minute unless told).</summary>
        public static void PumpUntil(Func<bool> done, int seconds = 60)
        {
            for (var watch = Stopwatch.StartNew(); !done() && watch.Elapsed.TotalSeconds < seconds; System.Threading.Thread.Sleep(20))
                System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>Every control on the form, nested ones too.</summary>
        public static IEnumerable<Control> All(Control form)
        {
            return form.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>The text a message box (Mono's MessageBoxForm) shows.</summary>
        public static string MessageText(Form box) => Field<string>(box, "msgbox_text");
    }
}
