using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CreationMaster09;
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
            MainForm main = new MainForm(CopyGame());
            Messages = new AnsweringMessages();
            FifaEnvironment.UserMessages = Messages;
            main.Show();
            Application.DoEvents();
            return main;
        }

        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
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
