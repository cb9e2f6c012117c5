/*
 * Shows a modal dialog with a message and one auto-sized button per supplied string, and returns
 * the text of the button the user clicks. The static ShowDialog builds the form, blocks until it
 * closes and reads ReplyText. Buttons are created on Load from the stored array, and a button
 * click records its text and closes the form.
 */
using System;
using System.Windows.Forms;

namespace BelteVio
{
    public partial class MenuDialog : Form
    {
        public string ReplyText = "";

        private string[] menuItems;

        /// <summary>
        /// Returns the empty string if the dialog is closed without a button click, for example
        /// with the title-bar close button, because ReplyText keeps its initial value.
        /// </summary>
        public static String ShowDialog(string Message, string Title,string[] Buttons)
        {
            MenuDialog md = new MenuDialog(Message, Title, Buttons);

            md.ShowDialog();

            return md.ReplyText;
        }

        public MenuDialog(string Message, string Title, string[] Buttons)
        {
            InitializeComponent();
            
            lblMessage.Text = Message;
            this.Text = Title;
            menuItems = Buttons;
        }

        private void MenuDialog_Load(object sender, EventArgs e)
        {
            foreach (string item in menuItems)
            {
                Button b = new Button();

                flpButtons.Controls.Add(b);

                b.Text = item;

                b.AutoSize = true;
                

                b.Click += button_Click;
            }
            autoArrange();
        }

        private void autoArrange()
        {
            // Centres the label across the client width, then places the button panel 10 pixels
            // below it so that it fills the remaining height. Resize repeats this layout.
            lblMessage.Left = (this.ClientRectangle.Width - lblMessage.Width) / 2;

            flpButtons.Top = lblMessage.Height + lblMessage.Top + 10;
            flpButtons.Width = this.ClientRectangle.Width;
            flpButtons.Height = this.ClientRectangle.Height - flpButtons.Top;

        }

        private void button_Click(object sender, EventArgs e)
        {
            ReplyText = ((Button)sender).Text;

            this.Close();
        }

        private void MenuDialog_Resize(object sender, EventArgs e)
        {
            autoArrange();
        }
    }
}
