using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace PatternGenerator.Tests
{
    /// <summary>
    /// Answers the modal windows (message boxes, Mono's file dialogs, the program's dialogs) that
    /// open while it lives, from a timer that ticks inside their message loops. Each window takes
    /// the next answer given to Expect, else the answer of the Run or Answer call it opened in;
    /// any other window is unexpected: it is cancelled and the test fails. An answer is given
    /// again while its window stays open, and a window still open after Limit is cancelled with
    /// every other one, and the test fails. Mono's timer does not tick while its own handler
    /// runs, so the answers are posted to their window and run after the tick.
    /// One answers at a time; needs a display (xvfb-run).
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        public static readonly TimeSpan Limit = TimeSpan.FromSeconds(60);
        static readonly TimeSpan retryAfter = TimeSpan.FromSeconds(1);
        static Dialogs current;

        /// <summary>The text of each message box, in the order they opened.</summary>
        public readonly List<string> Messages = new List<string>();
        readonly List<string> texts = new List<string>();
        readonly List<string> failures = new List<string>();
        readonly Queue<Action<Form>> expected = new Queue<Action<Form>>();
        readonly Dictionary<Form, Window> windows = new Dictionary<Form, Window>();
        readonly Timer timer = new Timer { Interval = 50 };
        Action<Form> fallback;

        sealed class Window
        {
            public Action<Form> Answer;
            public readonly Stopwatch Open = Stopwatch.StartNew();
            public Stopwatch Answered;
            public bool Running;
            public bool TimedOut;
        }

        public Dialogs()
        {
            // One left by a test that failed before disposing it stops here.
            current?.timer.Dispose();
            current = this;
            timer.Tick += (sender, e) => Tick();
            timer.Start();
        }

        /// <summary>Expected answers not yet taken by a window.</summary>
        public int Pending
        {
            get { return expected.Count; }
        }

        /// <summary>The next window to open gets this answer.</summary>
        public void Expect(Action<Form> answer)
        {
            expected.Enqueue(answer);
        }

        /// <summary>The next window to open is a message box, answered with the button of this text.</summary>
        public void ExpectMessage(string button = "OK")
        {
            Expect(form => Click(form, button));
        }

        /// <summary>
        /// Runs the action; the windows it opens take the expected answers, then the answer given
        /// (or that of the Run it is in; else they are unexpected). Returns "title:message\n" for
        /// each of them.
        /// </summary>
        public static string Run(Action action, Action<Form> answer = null)
        {
            if (current == null)
            {
                using (Dialogs dialogs = new Dialogs())
                {
                    return dialogs.RunHere(action, answer);
                }
            }
            return current.RunHere(action, answer);
        }

        /// <summary>
        /// Runs the action; each window it opens (past the expected ones) gets the preparation
        /// and then the result. A file dialog with a preparation gets only that, as its button
        /// gives the result. Returns "title:message\n" for each window.
        /// </summary>
        public static string Answer(DialogResult result, Action action, Action<Form> prepare = null)
        {
            return Run(action, form =>
            {
                prepare?.Invoke(form);
                if (prepare == null || FileNameBox(form) == null)
                {
                    form.DialogResult = result;
                }
            });
        }

        /// <summary>
        /// Answers a file dialog with the path, as a user types it and presses its button. Mono
        /// refuses any name while the folder the dialog shows is missing (it starts in the one it
        /// used last, else on the desktop), so the user's own folder is chosen first, on the
        /// dialog's Personal button. Other windows are left alone.
        /// </summary>
        public static Action<Form> ChooseFile(string path)
        {
            return dialog =>
            {
                ComboBox fileName = FileNameBox(dialog);
                if (fileName != null)
                {
                    Control personal = All(dialog).Single(control => control.GetType().Name == "PopupButton" && control.Text == "Personal");
                    typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(personal, new object[] { EventArgs.Empty });
                    fileName.Text = path;
                    ((Button)dialog.AcceptButton).PerformClick();
                }
            };
        }

        /// <summary>Clicks the window's button of that text, once the answer has returned.</summary>
        public static void Click(Form form, string buttonText)
        {
            Button button = All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == buttonText);
            form.BeginInvoke((Action)button.PerformClick);
        }

        /// <summary>
        /// Presses Enter in the control as the message loop hands the key on: first to the
        /// dialog keys, where the dialog's AcceptButton takes it.
        /// </summary>
        public static void PressEnter(Control control)
        {
            Message keyDown = Message.Create(control.Handle, 0x100, (IntPtr)Keys.Enter, IntPtr.Zero);
            control.PreProcessMessage(ref keyDown);
        }

        /// <summary>A control and all the controls inside it.</summary>
        public static IEnumerable<Control> All(Control control)
        {
            return new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(All));
        }

        /// <summary>The text of a message box (painted, not a control's), else null.</summary>
        public static string MessageText(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return text != null ? (string)text.GetValue(form) : null;
        }

        static ComboBox FileNameBox(Form form)
        {
            return All(form).OfType<ComboBox>().FirstOrDefault(box => box.DropDownStyle == ComboBoxStyle.DropDown && form.AcceptButton is Button);
        }

        string RunHere(Action action, Action<Form> answer)
        {
            Action<Form> outer = fallback;
            int start = texts.Count;
            fallback = answer ?? outer;
            try
            {
                action();
                Application.DoEvents();
            }
            finally
            {
                fallback = outer;
            }
            ThrowIfFailed();
            return string.Concat(texts.Skip(start));
        }

        void Tick()
        {
            Form[] open = Application.OpenForms.Cast<Form>().Where(form => form.Modal && form.Visible && !form.IsDisposed).ToArray();
            foreach (Form closed in windows.Keys.Except(open).ToArray())
            {
                windows.Remove(closed);
            }
            foreach (Form form in open.Where(form => !windows.ContainsKey(form)))
            {
                string message = MessageText(form);
                texts.Add(form.Text + ":" + message + "\n");
                if (message != null)
                {
                    Messages.Add(message);
                }
                Action<Form> answer = expected.Count > 0 ? expected.Dequeue() : fallback;
                if (answer == null)
                {
                    failures.Add("Unexpected window \"" + form.Text + "\" " + message);
                    answer = Cancel;
                }
                windows.Add(form, new Window { Answer = answer });
                Post(form);
            }
            if (open.Length == 0)
            {
                return;
            }
            if (open.Any(form => windows[form].Open.Elapsed > Limit && !windows[form].TimedOut))
            {
                failures.Add("Still open after " + Limit.TotalSeconds + " s, so cancelled: " + string.Join(", ", open.Select(form => "\"" + form.Text + "\" " + MessageText(form))));
                foreach (Form form in open)
                {
                    // A window that refuses Cancel is disposed.
                    Window window = windows[form];
                    window.TimedOut = true;
                    window.Answer = dialog => { if (window.Open.Elapsed > Limit + Limit) dialog.Dispose(); else Cancel(dialog); };
                    Post(form);
                }
                return;
            }
            // The window on top (the last to open) is answered again a while after its answer
            // left it open, unless that answer still runs (in a window it opened).
            Form top = open.OrderBy(form => windows[form].Open.Elapsed).First();
            if (!windows[top].Running && windows[top].Answered != null && windows[top].Answered.Elapsed > retryAfter)
            {
                Post(top);
            }
        }

        static void Cancel(Form form)
        {
            form.DialogResult = DialogResult.Cancel;
        }

        void Post(Form form)
        {
            Window window = windows[form];
            window.Running = true;
            window.Answered = null;
            form.BeginInvoke((Action)(() =>
            {
                try
                {
                    if (form.Visible && !form.IsDisposed)
                    {
                        window.Answer(form);
                    }
                }
                catch (Exception e)
                {
                    failures.Add("The answer to \"" + form.Text + "\" failed: " + e);
                    window.Answer = Cancel;
                }
                finally
                {
                    window.Running = false;
                    window.Answered = Stopwatch.StartNew();
                }
            }));
        }

        public void ThrowIfFailed()
        {
            if (failures.Count > 0)
            {
                string text = string.Join("\n", failures);
                failures.Clear();
                throw new InvalidOperationException(text);
            }
        }

        public void Dispose()
        {
            timer.Dispose();
            if (current == this)
            {
                current = null;
            }
            ThrowIfFailed();
        }
    }
}
