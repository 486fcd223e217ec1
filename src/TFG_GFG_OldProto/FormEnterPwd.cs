using System;
using System.Windows.Forms;

namespace TFG_GFG_OldProto
{
    public partial class FormEnterPwd : Form
    {
        private int m_PwdLen;

        public FormEnterPwd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds a mask of pwdLen digits so only that many numerals can be entered; the OK button
        /// stays off until the text reaches this length.
        /// </summary>
        public void M_PasswordOptions(int pwdLen)
        {
            this.m_PwdLen = pwdLen;
            string mask = string.Empty;
            for (int i = 0; i < pwdLen; i++)
            {
                mask += '0';
            }
            this.maskedTextBox1.Mask = mask;
        }
        public string P_Password
        {
            get { return this.maskedTextBox1.Text; }
        }

        private void maskedTextBox1_TextChanged(object sender, EventArgs e)
        {
            MaskedTextBox mt = sender as MaskedTextBox;
            // Every digit of the mask is required, so the mask is complete only when all m_PwdLen
            // digits are entered (under Mono, Text still holds the prompt characters here).
            button1.Enabled = mt.MaskCompleted;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }
    }
}
