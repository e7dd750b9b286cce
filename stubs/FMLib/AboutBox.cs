// Stand-in for the maker's FMLib library, which can't be had: a small working replacement
// written from what this program calls.
using System.Drawing;
using System.Windows.Forms;

namespace FMLib.FormsStuff
   {
   /// <summary>
   /// Shows the program's name and version above the AppMoreInfo text; OK closes it.
   /// </summary>
   public class AboutBox : Form
      {
      private Label labelName;
      private TextBox textBoxMoreInfo;
      private Button buttonOK;

      public AboutBox()
         {
         labelName = new Label();
         textBoxMoreInfo = new TextBox();
         buttonOK = new Button();
         // 
         // labelName
         // 
         labelName.Dock = DockStyle.Top;
         labelName.Font = new Font(Font.FontFamily, 12F, FontStyle.Bold);
         labelName.Height = 32;
         labelName.Text = Application.ProductName + " " + Application.ProductVersion;
         labelName.TextAlign = ContentAlignment.MiddleCenter;
         // 
         // textBoxMoreInfo
         // 
         textBoxMoreInfo.Dock = DockStyle.Fill;
         textBoxMoreInfo.Multiline = true;
         textBoxMoreInfo.ReadOnly = true;
         textBoxMoreInfo.ScrollBars = ScrollBars.Vertical;
         textBoxMoreInfo.TabStop = false;
         // 
         // buttonOK
         // 
         buttonOK.DialogResult = DialogResult.OK;
         buttonOK.Dock = DockStyle.Bottom;
         buttonOK.Text = "OK";
         // 
         // AboutBox
         // 
         AcceptButton = buttonOK;
         CancelButton = buttonOK;
         ClientSize = new Size(440, 340);
         Controls.Add(textBoxMoreInfo);
         Controls.Add(buttonOK);
         Controls.Add(labelName);
         FormBorderStyle = FormBorderStyle.FixedDialog;
         MaximizeBox = false;
         MinimizeBox = false;
         ShowInTaskbar = false;
         StartPosition = FormStartPosition.CenterParent;
         Text = "About " + Application.ProductName;
         }

      public string AppMoreInfo
         {
         get { return textBoxMoreInfo.Text; }
         set { textBoxMoreInfo.Text = value; }
         }
      }
   }
