/*
 * These xUnit tests check the admin window's label text, that Program.Load opens that window later
 * on its own STA thread, and that Program.Test shows a message box reading TEST. WaitForForm polls
 * Application.OpenForms so tests can find forms made by other threads.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace isAdmin
{
    public class ProgramTests
    {
        static Form WaitForForm(Func<Form, bool> match)
        {
            // Polls up to 100 times, 100 ms apart, so it gives up after about ten seconds and
            // returns null.
            for (int i = 0; i < 100; i++)
            {
                // Other threads may change OpenForms while it is read.
                try
                {
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(match);
                    if (form != null) return form;
                }
                catch (InvalidOperationException) { }
                Thread.Sleep(100);
            }
            return null;
        }

        [Fact]
        public void WindowTellsWhetherAdministrator()
        {
            bool admin = isAdmin.check();
            // Expects check() to be true exactly when the user name is root.
            Assert.Equal(Environment.UserName == "root", admin);
            using (frm_checkForAdmin form = new frm_checkForAdmin())
                Assert.Equal(admin ? "Administrator" : "Not administrator", form.Controls[0].Text);
        }

        [Fact]
        public void LoadOpensFormLaterOnItsOwnThread()
        {
            Program.Load();
            // The form must not exist yet when Load returns; it appears only later.
            Assert.Empty(Application.OpenForms.OfType<frm_checkForAdmin>());
            Form form = WaitForForm(f => f is frm_checkForAdmin);
            Assert.NotNull(form);
            // Because the form belongs to another thread, its apartment state is read and it is
            // closed through Invoke.
            Assert.True(form.InvokeRequired);
            Assert.Equal(ApartmentState.STA, form.Invoke(new Func<ApartmentState>(() => Thread.CurrentThread.GetApartmentState())));
            form.Invoke(new Action(form.Close));
        }

        [Fact]
        public void TestShowsMessageBox()
        {
            Thread thread = new Thread(Program.Test);
            thread.Start();
            Form box = WaitForForm(f => f.GetType().Name == "MessageBoxForm");
            Assert.NotNull(box);
            // Mono's message box keeps its text in a private field.
            Assert.Equal("TEST", box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
            box.Invoke(new Action(box.Close));
            Assert.True(thread.Join(10000));
        }
    }
}
