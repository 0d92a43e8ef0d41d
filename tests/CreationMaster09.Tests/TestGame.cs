using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CreationMaster09;
using FifaControls09;
using FifaLibrary09;
using Xunit;

// The forms share FifaEnvironment's static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CreationMaster09.Tests
{
    // Answers the messages in place of the user and records which ones were shown.
    public class AnsweringMessages : UserMessages
    {
        public Queue<DialogResult> Answers = new Queue<DialogResult>();
        public List<int> Shown = new List<int>();

        public override DialogResult ShowMessage(int id, object arg)
        {
            Shown.Add(id);
            return Answers.Count > 0 ? Answers.Dequeue() : DialogResult.Yes;
        }
    }

    // A page of a main window opened on a copy of the game.
    public abstract class PageTests<TPage> : IDisposable where TPage : Control
    {
        protected readonly MainForm m_Main = TestGame.OpenMain();

        protected abstract TPage Page { get; }

        protected PickUpControl Pick
        {
            get { return F<PickUpControl>("pickUpControl"); }
        }

        public void Dispose()
        {
            m_Main.Dispose();
        }

        protected T F<T>(string name)
        {
            return TestGame.Field<T>(Page, name);
        }

        protected void ShowTab(string page)
        {
            TabPage tab = F<TabPage>(page);
            ((TabControl)tab.Parent).SelectedTab = tab;
        }
    }

    public static class TestGame
    {
        public static AnsweringMessages Messages;

        // Copies the stand-in game folder to a new temporary folder.
        public static string CopyGame()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs", "game")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            string source = Path.Combine(dir, "stubs", "game");
            string target = Path.Combine(Path.GetTempPath(), "cm09-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string copy = target + file.Substring(source.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            return target;
        }

        // Opens a copy of the game in a shown main window, with messages answered by Messages.
        public static MainForm OpenMain()
        {
            // What the windows closed before left is finalized while this thread waits (see the
            // README's test command): libgdiplus can free a font twice when the finalizer thread
            // deletes it while a window draws.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            MainForm main = new MainForm(CopyGame());
            Messages = new AnsweringMessages();
            FifaEnvironment.UserMessages = Messages;
            main.Show();
            Application.DoEvents();
            return main;
        }

        // Answers the next modal dialog of type T from the idle loop, so that no test waits on it.
        public static void AnswerDialog<T>(Action<T> answer) where T : Form
        {
            EventHandler idle = null;
            idle = (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Modal);
                if (dialog != null)
                {
                    Application.Idle -= idle;
                    answer(dialog);
                }
            };
            Application.Idle += idle;
        }

        // Confirms the next New ID dialog.
        public static void AnswerNewId(int id, string name = "")
        {
            AnswerDialog<NewIdCreator>(d =>
            {
                Field<NumericUpDown>(d, "numericId").Value = id;
                Field<TextBox>(d, "textName").Text = name;
                Call(d, "buttonOK_Click", null, EventArgs.Empty);
            });
        }

        // Calls the control's On... method.
        public static void Raise(Control control, string onEvent)
        {
            Call(control, onEvent, EventArgs.Empty);
        }

        public static Bitmap Picture(int width, int height, Color color)
        {
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(color);
            }
            return bitmap;
        }

        public static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), "cm09-" + Guid.NewGuid().ToString("N") + extension);
        }

        public static string PngFile(int width, int height, Color color)
        {
            string file = TempFile(".png");
            using (Stream stream = File.Create(file))
            {
                Picture(width, height, color).Save(stream, ImageFormat.Png);
            }
            return file;
        }

        public static string FshFile(int width, int height, Color color)
        {
            string file = TempFile(".fsh");
            new Fsh(Picture(width, height, color)).Save(file);
            return file;
        }

        public static void AssertColor(Color color, Image image)
        {
            Assert.Equal(color.ToArgb(), ((Bitmap)image).GetPixel(2, 2).ToArgb());
        }

        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            MethodInfo info = owner.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .First(m => m.Name == method && m.GetParameters().Length == args.Length);
            return info.Invoke(owner, args);
        }
    }
}
