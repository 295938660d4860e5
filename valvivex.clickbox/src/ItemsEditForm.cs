/*
 * A dialog that edits a list of strings. The caller loads it with SetNode and sets MaxItems, then
 * reads SaveData after the dialog closes and, if it is true, takes the edited list from GetNode.
 * New items are typed into the text box and accepted only when their length reaches the box's
 * MaxLength. The add and delete handlers, the Enter and Escape keys and the closing prompt all
 * share the _changeData flag. Validate runs after each list change: it recolors the list when it
 * holds more than MaxItems entries and puts the item count in the caption.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace valvivex.clickbox
{
    [ComVisible(false)]
    public class ItemsEditForm : System.Windows.Forms.Form
    {
        private IContainer components;
        private ListBox lbItems;
        private TextBox teAdded;
        private Button btnAdd;
        private Button btnDelete;
        private Button btnCancel;
        private Button btnSave;
        /// <summary>
        /// Set only by adding or deleting an item, never by SetNode, so loading a list does not
        /// count as an unsaved change.
        /// </summary>
        private bool _changeData { get; set; }

        /// <summary>
        /// Backed directly by the text box's MaxLength, which both caps typing and is the exact
        /// length an item must have to be added.
        /// </summary>
        public int MaxLengthItem
        {
            get { return teAdded.MaxLength; }
            set { teAdded.MaxLength = value; }
        }
        /// <summary>
        /// Zero or less turns the item limit off in both OnClick_btnAdd and Validate.
        /// </summary>
        public int MaxItems { get; set; }
        /// <summary>
        /// True after Save, or after the user answers Yes to the closing prompt; the caller reads
        /// it once the form is closed.
        /// </summary>
        public bool SaveData { get; private set; }

        public ItemsEditForm()
        {
            InitializeComponent();
            this.Text = Localization.GetResource("ItemsEditForm");
            this.btnAdd.Text = Localization.GetResource("ItemsEditForm.btnAdd");
            this.btnDelete.Text = Localization.GetResource("ItemsEditForm.btnDelete");
            this.btnSave.Text = Localization.GetResource("ItemsEditForm.btnSave");
            this.btnCancel.Text = Localization.GetResource("ItemsEditForm.btnCancel");
        }

        /// <summary>
        /// Replaces the list contents and the item length; the list box is sorted, so items show in
        /// sorted order whatever the order of list. A list longer than MaxItems is still loaded and
        /// Validate marks it, e.g. MaxItems 5 with 7 items colors the list orange-red, so MaxItems
        /// must be set before this call for that marking to happen.
        /// </summary>
        public void SetNode(List<string> list, int DelkaPole)
        {
            MaxLengthItem = DelkaPole;
            lbItems.Items.Clear();
            foreach (string s in list)
            {
                lbItems.Items.Add(s);
            }
            btnDelete.Enabled = lbItems.Items.Count > 0;
            Validate();
        }

        /// <summary>
        /// Returns the items in list box order, which is sorted order rather than the order they
        /// were added or loaded.
        /// </summary>
        public List<string> GetNode()
        {
            List<string> li = new List<string>();
            foreach(object obj in lbItems.Items)
            {
                li.Add(obj.ToString());
            }
            return li;
        }

        private void OnClick_btnAdd(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(teAdded.Text))
            {
                // Refuses a new item once the count reaches the limit, e.g. with MaxItems 3 and
                // three items the fourth is rejected with a message.
                if(MaxItems>0 && lbItems.Items.Count >= MaxItems)
                {
                    MessageBox.Show(String.Format("Překročen maximální počet položek ({0})", MaxItems));
                    return;
                }
                // Together with the MaxLength cap on the text box, this admits only text of
                // exactly MaxLength characters; Enter reaches this handler even while the Add
                // button is disabled, so this check is what stops short input there.
                if(teAdded.Text.Length < teAdded.MaxLength)
                {
                    MessageBox.Show(Localization.GetResource("Dialog.ItemIsShort", teAdded.MaxLength, teAdded.Text.Length), Localization.GetResource("Dialog.Caption.Warning"));
                    return;
                }
                if (!String.IsNullOrEmpty(teAdded.Text))
                {
                    lbItems.Items.Add(teAdded.Text);
                    teAdded.Text = String.Empty;
                    // Add stays disabled until OnKeyUp_teAdded sees full-length text again.
                    btnAdd.Enabled = false;
                    _changeData = true;
                    Validate();
                }
            }
        }

        private void OnClick_btnCancel(object sender, EventArgs e)
        {
            Close();
        }

        private void OnClick_btnDelete(object sender, EventArgs e)
        {
            int selectedIndex = lbItems.SelectedIndex;
            // With nothing selected, selectedIndex stays -1, so nothing is removed and, if items
            // exist, the selection is cleared below.
            if (lbItems.SelectedIndex > -1 && lbItems.SelectedIndex < lbItems.Items.Count)
            {
                lbItems.Items.Remove(lbItems.SelectedItem);
                _changeData = true;
                // Keeps the selection at the same position, moved to the new last item when the
                // removed one was last, e.g. removing index 2 of 3 items selects index 1.
                if (selectedIndex > lbItems.Items.Count - 1)
                    selectedIndex = lbItems.Items.Count - 1;
            }
            btnDelete.Enabled = lbItems.Items.Count > 0;
            // Focusing the list runs OnEnter_lbItems, which re-enables delete; an empty list sends
            // focus back to the text box for new input.
            if (lbItems.Items.Count > 0)
            {
                lbItems.Focus();
                lbItems.SelectedIndex = selectedIndex;
            }
            else
                teAdded.Focus();
                
            Validate();
        }

        private void OnClick_btnSave(object sender, EventArgs e)
        {
            SaveData = true;
            Close();
        }

        /// <summary>
        /// KeyPreview is on, so these keys are seen whichever control has focus; Escape goes
        /// through Close and so through the unsaved-change prompt.
        /// </summary>
        private void OnKeyPress_ItemsEditForm(object sender, KeyPressEventArgs e)
        {
            //esc
            if (e.KeyChar == 27)
                Close();
            //enter
            if (e.KeyChar == 13)
                OnClick_btnAdd(sender, null);
        }

        private void OnKeyUp_teAdded(object sender, KeyEventArgs e)
        {
            // Add is enabled only when the text is exactly MaxLength characters long.
            btnAdd.Enabled = teAdded.Text.Length == teAdded.MaxLength;
        }

        /// <summary>
        /// The close is never cancelled; answering Yes only turns SaveData on so the caller keeps
        /// the edits, and No leaves them discarded.
        /// </summary>
        private void OnFormClosing_ItemsEditForm(object sender, FormClosingEventArgs e)
        {
            if (_changeData && !SaveData)
            {
                var res = MessageBox.Show(Localization.GetResource("Dialog.CloseFormNotSaveData"), Localization.GetResource("Dialog.Caption.Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
                    SaveData = true;
            }
        }

        /// <summary>
        /// Delete stays available only while the list has focus, except when focus has moved to the
        /// delete button itself.
        /// </summary>
        private void OnLeave_lbItems(object sender, EventArgs e)
        {
            if(!btnDelete.Focused)
                btnDelete.Enabled = false;
        }

        private void OnEnter_lbItems(object sender, EventArgs e)
        {
            btnDelete.Enabled = lbItems.Items.Count > 0;
        }

        private void Validate()
        {
            // Unlike the add check, this uses a strict greater-than, so a list holding exactly
            // MaxItems items keeps the normal colors.
            if (MaxItems > 0 && lbItems.Items.Count > MaxItems)
            {
                lbItems.BackColor = Color.OrangeRed;
                lbItems.ForeColor = Color.White;
            }
            else
            {
                lbItems.BackColor = System.Drawing.SystemColors.Window;
                lbItems.ForeColor = System.Drawing.SystemColors.WindowText;
            }
            // Overwrites the title set in the constructor with a localized caption that includes
            // the current item count.
            Text = this.Text = Localization.GetResource("ItemsEditForm.Caption", lbItems.Items.Count);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbItems = new System.Windows.Forms.ListBox();
            this.teAdded = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbItems
            // 
            this.lbItems.FormattingEnabled = true;
            this.lbItems.ItemHeight = 16;
            this.lbItems.Location = new System.Drawing.Point(16, 47);
            this.lbItems.Margin = new System.Windows.Forms.Padding(4);
            this.lbItems.Name = "lbItems";
            this.lbItems.Size = new System.Drawing.Size(287, 244);
            this.lbItems.Sorted = true;
            this.lbItems.TabIndex = 0;
            this.lbItems.Enter += new System.EventHandler(this.OnEnter_lbItems);
            this.lbItems.Leave += new System.EventHandler(this.OnLeave_lbItems);
            // 
            // teAdded
            // 
            this.teAdded.Location = new System.Drawing.Point(16, 15);
            this.teAdded.Margin = new System.Windows.Forms.Padding(4);
            this.teAdded.Name = "teAdded";
            this.teAdded.Size = new System.Drawing.Size(287, 22);
            this.teAdded.TabIndex = 0;
            this.teAdded.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp_teAdded);
            // 
            // btnAdd
            // 
            this.btnAdd.Enabled = false;
            this.btnAdd.Location = new System.Drawing.Point(312, 12);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(4);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(100, 28);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Přidat";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.OnClick_btnAdd);
            // 
            // btnDelete
            // 
            this.btnDelete.Enabled = false;
            this.btnDelete.Location = new System.Drawing.Point(312, 47);
            this.btnDelete.Margin = new System.Windows.Forms.Padding(4);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(100, 28);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "Smazat";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.OnClick_btnDelete);
            // 
            // btnCancel
            // 
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(283, 306);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(129, 33);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Stornovat";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.OnClick_btnCancel);
            // 
            // btnSave
            // 
            this.btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.Location = new System.Drawing.Point(16, 306);
            this.btnSave.Margin = new System.Windows.Forms.Padding(4);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(259, 33);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Uložit";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.OnClick_btnSave);
            // 
            // ItemsEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(429, 354);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.teAdded);
            this.Controls.Add(this.lbItems);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ItemsEditForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ItemsEditForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing_ItemsEditForm);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress_ItemsEditForm);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
