using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace FifaLibrary09
{
    // Shows the messages of the table CMS\Messages.txt (lines id, buttons, text) shipped with
    // the program. A test puts a subclass that answers by itself in FifaEnvironment.UserMessages.
    public class UserMessages
    {
        private Dictionary<int, string[]> m_Messages;

        public DialogResult ShowMessage(int id)
        {
            return ShowMessage(id, null);
        }

        // Shows the text of message id ({0} replaced by arg) with its buttons and returns the answer.
        public virtual DialogResult ShowMessage(int id, object arg)
        {
            string[] message = GetMessage(id);
            MessageBoxButtons buttons = message[0] == "YesNoCancel" ? MessageBoxButtons.YesNoCancel :
                message[0] == "YesNo" ? MessageBoxButtons.YesNo : MessageBoxButtons.OK;
            MessageBoxIcon icon = buttons == MessageBoxButtons.OK ? MessageBoxIcon.Warning : MessageBoxIcon.Question;
            return MessageBox.Show(string.Format(message[1], arg), "Creation Master 09", buttons, icon);
        }

        // The buttons and the text of message id; an unknown id gives its number as the text.
        public string[] GetMessage(int id)
        {
            if (m_Messages == null)
            {
                m_Messages = new Dictionary<int, string[]>();
                string fileName = Path.Combine(FifaEnvironment.LaunchDir, "CMS", "Messages.txt");
                foreach (string line in File.ReadAllLines(fileName))
                {
                    string[] fields = line.Split('\t');
                    int messageId;
                    if (fields.Length == 3 && int.TryParse(fields[0], out messageId))
                    {
                        m_Messages[messageId] = new string[] { fields[1], fields[2] };
                    }
                }
            }
            string[] message;
            return m_Messages.TryGetValue(id, out message) ? message : new string[] { "OK", "Message " + id.ToString() };
        }
    }
}
