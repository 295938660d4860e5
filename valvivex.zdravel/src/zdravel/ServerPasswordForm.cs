/*
 * Collects a password typed twice and closes with DialogResult.OK only when both entries match;
 * any mismatch shows a message, empties both boxes and returns focus to the first. A caller sets
 * the description through SetText before showing the dialog and reads ZadaneHeslo once it returns
 * OK.
 */
using System;
using System.Windows.Forms;

namespace valvivex.zdravel
{
   public partial class ServerPasswordForm : Form
   {
      private string chybnaHesla = "Hesla nejsou stejná. Zadejte heslo znovu.";
      private string popisFormat = "Pro Vaši adresu {0} budou vygenerovány šifrovací klíče. "
      + "Tyto klíče musí být uloženy bezpečně. "
      + "Zvolte si a zadejte zde Vaše heslo, kterým budou klíče chráněny.";

      public ServerPasswordForm()
      {
         InitializeComponent();
      }

      public void SetText(string popis)
      {
         // popisFormat has one placeholder, {0}, which receives popis.
         labelPopis.Text = String.Format(popisFormat, popis);
      }

      public string ZadaneHeslo()
      {
         // Returns the first box only; after an OK close it equals the second, because Save checks
         // that.
         return textBoxHesloPrvni.Text;
      }

      private void buttonSave_Click(object sender, EventArgs e)
      {
         if (textBoxHesloDruhe.Text != textBoxHesloPrvni.Text)
         {
            ChybaHesel();
            return;
         }

         DialogResult = DialogResult.OK;
         Close();
      }

      private void ChybaHesel()
      {
         MessageBox.Show(chybnaHesla);
         textBoxHesloDruhe.Text = String.Empty;
         textBoxHesloPrvni.Text = String.Empty;
         textBoxHesloPrvni.Focus();
      }

      private void textBoxHesloDruhe_Leave(object sender, EventArgs e)
      {
         if (textBoxHesloDruhe.Text != textBoxHesloPrvni.Text)
         {
            ChybaHesel();
         }
      }

      private void textBoxHesloPrvni_Leave(object sender, EventArgs e)
      {
         // Skips the check while the second box is still blank, so moving from the first box into
         // an empty second box shows no error.
         if (String.IsNullOrWhiteSpace(textBoxHesloDruhe.Text))
         {
            return;
         }

         if (textBoxHesloDruhe.Text != textBoxHesloPrvni.Text)
         {
            ChybaHesel();
         }
      }
   }
}
