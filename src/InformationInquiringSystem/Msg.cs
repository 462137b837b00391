/*
 * Provides page helpers for an ASP.NET Web Forms site. Msg writes alert scripts into a page and
 * checks a login cookie against the forms-authenticated user. MySecurity passes string encryption
 * through to Security.BaoMingSecurity and hashes text or files with MD5. PanguYZM2 runs a small
 * arithmetic challenge and keeps its expected answer encrypted in a hidden label, so the answer
 * lives in that label rather than in the object. Call StartWork first, then Creat, then Check or
 * GetValue, because those later methods use the controls that StartWork stores.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;

namespace InformationInquiringSystem
{
    public class Msg
    {
        private System.Web.UI.Page cPage;
        public string CookieUserName;
        private Sys sysobj = new Sys();
        public Msg(System.Web.UI.Page page)
        {
            CookieUserName = "";
            cPage = page;
            // Parses a date from a constant decrypted with Decrypt2. Once the current time reaches
            // that date, the page is hidden and a second decrypted constant is written to the
            // response instead. If the decrypted text is not a date, DateTime.Parse throws and the
            // constructor fails.
            DateTime dx = DateTime.Parse(MySecurity.Decrypt2("2MnaYfVREKweZZDuLnZiwtYt89vdvECJRAJgVwK0MQop5GifMtrxT7MtSz7DssG+IvJzJSufedrhiKSR6XryQVNHobf2TYTz4S1b+ms6RrLFjiGiyt2sOUt1E/FzdYP9FIwP7x4opM4="));
            if (DateTime.Now >= dx)
            {
                cPage.Visible = false;
                cPage.Response.Write(MySecurity.Decrypt2("zQWCWwOMGGc2r7NsDn2O6ury3+7Pd3vr6Hvtx/kIShnTyQEYwkHL014+lDU/9A85kKDdcwRvbafL+XO5OfaGndfLl4rf+lS/4IZX5QR76B2fVqpw5fhvCuZcPV/s1DfW5bs9wNDJCZPSSs2Suny8h3kmxyQ1ThLlQ4Rcx8u+VX0="));
            }
        }
        public void Show(string Message)
        {
            cPage.Response.Write("<script language='javascript'>alert(\"" + Message + "\");</script>");

        }
        /// <summary>
        /// Unlike the other overloads, this puts the script in the label's Text, so the alert runs
        /// only where and when that label is rendered.
        /// </summary>
        public void Show(string Message, System.Web.UI.WebControls.Label lb)
        {

            lb.Text = "<script language='javascript'>alert(\"" + Message + "\");</script>";

        }
        public void Show(string Message, string location)
        {
            // location is appended as a raw script statement after the alert; for example,
            // "history.back()" runs once the alert is closed.
            cPage.Response.Write("<script language='javascript'>alert('" + Message + "');" + location + ";</script>");
        }
        /// <summary>
        /// Returns true only when three things hold: the cookie exists, the request is
        /// authenticated, and the cookie's "N" subkey equals the identity name. Only on success
        /// does it set CookieUserName.
        /// </summary>
        public bool CheckLogin()
        {
            string ch = new Sys().GetSysSetupInfo("TGsysIssue", "TGSetupCSDNIdentifier").Trim();

            string cookiename = "";
            if (ch != "")
            {
                cookiename = ch;
            }
            // The setup value is inserted between the forms cookie name and "UserTSET". For
            // example, ".ASPXAUTH" with setup value "abc" gives ".ASPXAUTHabcUserTSET", and an
            // empty setting gives ".ASPXAUTHUserTSET".
            cookiename = FormsAuthentication.FormsCookieName + cookiename + "UserTSET";
            HttpCookie cc = cPage.Request.Cookies[cookiename];
            if (cc == null || !cPage.User.Identity.IsAuthenticated || cc["N"] != cPage.User.Identity.Name)
            {
                return false;
            }
            else
            {
                CookieUserName = cc["N"].ToString();
                return true;
            }

        }
    }
    public class MySecurity
    {
        public MySecurity() { }
        public string MD5(string str)
        {
            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            // The 16 hash bytes are read back as UTF-16 text, so the result is raw characters, not
            // hex digits.
            byte[] result = md5.ComputeHash(System.Text.Encoding.Unicode.GetBytes(str));
            return System.Text.Encoding.Unicode.GetString(result);
        }
        public static string Encrypt(string pToEncrypt)
        {
            return Security.BaoMingSecurity.Encrypt(pToEncrypt);
        }
        public static string Decrypt(string pToDecrypt)
        {
            return Security.BaoMingSecurity.Decrypt(pToDecrypt);
        }
        public static string Encrypt2(string pToEncrypt)
        {
            return Security.BaoMingSecurity.Encrypt2(pToEncrypt);
        }
        public static string Decrypt2(string pToDecrypt)
        {
            return Security.BaoMingSecurity.Decrypt2(pToDecrypt);
        }
        public static string EncryptSys(string pToEncrypt)
        {
            return Security.BaoMingSecurity.EncryptSys(pToEncrypt);
        }
        public static string DecryptSys(string pToDecrypt)
        {
            String temp = Security.BaoMingSecurity.DecryptSys(pToDecrypt);
            return temp;
        }
        /// <summary>
        /// Streams the file through MD5 and returns 32 uppercase hex digits: BitConverter gives
        /// pairs like "9E-10", and the dashes are stripped. FileShare.Read lets other readers keep
        /// the file open meanwhile.
        /// </summary>
        public static string md5_hash(string path)
        {
            try
            {
                using (FileStream get_file = new FileStream(path,
                FileMode.Open,
                FileAccess.Read,
                FileShare.Read))
                {
                    System.Security.Cryptography.MD5CryptoServiceProvider get_md5 =
                    new System.Security.Cryptography.MD5CryptoServiceProvider();

                    byte[] hash_byte = get_md5.ComputeHash(get_file);

                    string resule = System.BitConverter.ToString(hash_byte);
                    resule = resule.Replace("-", "");
                    return resule;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file, returns the exception text in place of a
                // hash, so a comparison with a real hash simply fails.
                return ex.ToString();
            }
        }
    }
    public class PanguYZM2
    {
        private System.Web.UI.Page cPage;
        private System.Web.UI.WebControls.Label lbTitle;
        private System.Web.UI.WebControls.TextBox tbInput;
        private System.Web.UI.WebControls.Label lbTitleCheck;
        /// <summary>
        /// Four symbol forms and four word forms. Word forms for add, multiply and subtract spell
        /// the operands with Chinese numerals; the rest show digits.
        /// </summary>
        char[] opSigns = new char[] { '+', '×', '－', '÷', '加', '乘', '减', '除' };
        private string opSign = "";
        public string Value = "";

        ///<summary>
        ///page为控件所在的Page本身
        ///Label1为显示“1加1等于几？”的控件
        ///Label2存放答案的控件，此控件不可见
        ///TextBox1为输入答案的控件
        ///</summary>
        public void StartWork(System.Web.UI.Page page, System.Web.UI.WebControls.Label Label1, System.Web.UI.WebControls.Label Label2, System.Web.UI.WebControls.TextBox TextBox1)
        {
            Random r = new Random();
            cPage = page;
            lbTitle = Label1;
            // The operation is picked once per instance, so a regenerated question after a failed
            // Check uses the same kind of sum.
            opSign = opSigns[r.Next(opSigns.Length)].ToString();//选择一个计算方式
            lbTitleCheck = Label2;
            tbInput = TextBox1;
        }
        public void Creat()
        {
            // Runs only when the hidden label is empty. A question already issued therefore stays
            // in place, and Check clears the label first to force a new one.
            if (lbTitleCheck.Text == "")
            {
                Random r = new Random();
                // Next(1, 9) excludes 9, so each operand is 1 to 8 and digitNames is only indexed
                // at 1 to 8.
                int num1 = r.Next(1, 9);
                int num2 = r.Next(1, 9);
                string[] digitNames = new string[] { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
                if (opSign == "+")
                {
                    Value = System.Convert.ToString(num1 + num2);
                    lbTitle.Text = num1.ToString() + opSign + num2.ToString() + "是？";
                }
                else if (opSign == "×")
                {
                    this.Value = System.Convert.ToString(num1 * num2);
                    lbTitle.Text = num1.ToString() + opSign + num2.ToString() + "是？";
                }
                else if (opSign == "－")
                {
                    // The larger number goes first so the answer is never negative; for example,
                    // num1=3 and num2=7 shows 7－3 with answer 4.
                    if (num1 >= num2)
                    {
                        this.Value = System.Convert.ToString(num1 - num2);
                        lbTitle.Text = num1.ToString() + opSign + num2.ToString() + "等于？";
                    }
                    else if (num1 < num2)
                    {
                        Value = System.Convert.ToString(num2 - num1);
                        lbTitle.Text = num2.ToString() + opSign + num1.ToString() + "等于？";
                    }
                }
                else if (opSign == "÷")
                {
                    // Shows the product divided by num2, so the answer is always whole; for
                    // example, num1=6 and num2=4 shows 24÷4 with answer 6.
                    this.Value = System.Convert.ToString(num1);
                    lbTitle.Text = (num1 * num2).ToString() + opSign + num2.ToString() + "等于？";
                }
                else if (opSign == "加")
                {
                    this.Value = System.Convert.ToString(num1 + num2);
                    lbTitle.Text = digitNames[num1] + "加" + digitNames[num2] + "等于？";
                }
                else if (opSign == "乘")
                {
                    this.Value = System.Convert.ToString(num1 * num2);
                    lbTitle.Text = digitNames[num1] + "乘以" + digitNames[num2] + "是？";
                }
                else if (opSign == "减")
                {
                    if (num1 >= num2)
                    {
                        this.Value = System.Convert.ToString(num1 - num2);
                        lbTitle.Text = digitNames[num1] + "减去" + digitNames[num2] + "等于？";
                    }
                    else if (num1 < num2)
                    {
                        this.Value = System.Convert.ToString(num2 - num1);
                        lbTitle.Text = digitNames[num2] + "减去" + digitNames[num1] + "等于？";
                    }
                }
                else if (opSign == "除")
                {
                    this.Value = System.Convert.ToString(num1);
                    lbTitle.Text = (num1 * num2).ToString() + "除以" + num2.ToString() + "等于？";
                }
                lbTitleCheck.Visible = false;
                // Only the encrypted answer is kept in the hidden label; Check and GetValue
                // decrypt it from there.
                lbTitleCheck.Text = MySecurity.EncryptSys(this.Value);
            }
        }
        public bool Check()
        {
            // Leading and trailing spaces in the input are ignored. A wrong answer discards the
            // stored one and generates a fresh question before returning false.
            if (tbInput.Text.Trim() == MySecurity.DecryptSys(this.lbTitleCheck.Text))
            {
                return true;
            }
            else
            {
                lbTitleCheck.Text = "";
                Creat();
                return false;
            }
        }
        public string GetValue()
        {
            return MySecurity.DecryptSys(this.lbTitleCheck.Text);
        }
    }
}
