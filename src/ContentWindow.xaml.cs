/*
 * Shows one version's program as coloured text. setInfo puts the version number in the title and
 * appends each instruction: conditions in blue on the current line, actions in red ending the
 * line, so each line reads as one block.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Tierrai
{
    /// <summary>
    /// Interaction logic for ContentWindow.xaml
    /// </summary>
    public partial class ContentWindow : Window
    {
        public bool active = true;

        public ContentWindow()
        {
            InitializeComponent();
        }

        public void setInfo(VersionInfo info)
        {
            Title = String.Format("Version: {0}", info.version);
            foreach(Cond_Act instr in info.content)
            {
                addText(instr);
            }
        }
        private void addText(Cond_Act instr)
        {
            TextRange tr;
            Color color;
            // Example: Cond_Unit_Entity becomes "Unit:Entity" plus two spaces, and Act_Move
            // becomes "Move" plus a newline.
            string s = instr.ToString();
            if (instr.isAction())
            {

                color = Colors.Red;
                s = s.Replace("Act_", "");
                s += "\n";
            }
            else
            {
                color = Colors.Blue;
                s = s.Replace("Cond_", "");
                s += "  ";
            }
            s = s.Replace("_", ":");
            // An empty range at the document end makes each call append after all earlier text.
            tr = new TextRange(mainText.Document.ContentEnd, mainText.Document.ContentEnd);
            tr.Text = s;
            tr.ApplyPropertyValue(TextElement.ForegroundProperty, new SolidColorBrush(color));
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            active = false;
        }
    }
}
