using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Security
{
    /// <summary>
    /// 可逆加密：明文进，Base64 密文出；DecryptSys 读回 EncryptSys 写出的内容（程序自己的配置 Cookie）。
    /// Decrypt 与 Decrypt2 只是原作者解密例程的占位替身（不重写），无论输入什么都返回同一个固定占位串。
    /// Decrypt and Decrypt2 are plain stand-ins for the maker's routines, which are not rebuilt:
    /// they return a fixed placeholder, whatever they are given.
    /// </summary>
    public class BaoMingSecurity
    {
        private static readonly byte[] Key1 = Encoding.ASCII.GetBytes("iis#Key1");
        private static readonly byte[] Key2 = Encoding.ASCII.GetBytes("iis#Key2");
        private static readonly byte[] KeySys = Encoding.ASCII.GetBytes("iis#KeyS");
        private const string Placeholder = "（占位）";

        public static string Encrypt(string pToEncrypt) { return DesEncrypt(pToEncrypt, Key1); }
        public static string Decrypt(string pToDecrypt) { return Placeholder; }
        public static string Encrypt2(string pToEncrypt) { return DesEncrypt(pToEncrypt, Key2); }
        public static string Decrypt2(string pToDecrypt) { return Placeholder; }
        public static string EncryptSys(string pToEncrypt) { return DesEncrypt(pToEncrypt, KeySys); }
        public static string DecryptSys(string pToDecrypt) { return DesDecrypt(pToDecrypt, KeySys); }

        private static string DesEncrypt(string text, byte[] key)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (ICryptoTransform t = des.CreateEncryptor(key, key))
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(t.TransformFinalBlock(data, 0, data.Length));
            }
        }

        private static string DesDecrypt(string text, byte[] key)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (ICryptoTransform t = des.CreateDecryptor(key, key))
            {
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(t.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
