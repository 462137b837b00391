using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Security
{
    /// <summary>
    /// 三种可逆加密：明文进，Base64 密文出；每个 Decrypt 读回对应 Encrypt 写出的内容
    /// </summary>
    public class BaoMingSecurity
    {
        private static readonly byte[] Key1 = Encoding.ASCII.GetBytes("iis#Key1");
        private static readonly byte[] Key2 = Encoding.ASCII.GetBytes("iis#Key2");
        private static readonly byte[] KeySys = Encoding.ASCII.GetBytes("iis#KeyS");

        public static string Encrypt(string pToEncrypt) { return DesEncrypt(pToEncrypt, Key1); }
        public static string Decrypt(string pToDecrypt) { return DesDecrypt(pToDecrypt, Key1); }
        public static string Encrypt2(string pToEncrypt) { return DesEncrypt(pToEncrypt, Key2); }
        public static string Decrypt2(string pToDecrypt) { return DesDecrypt(pToDecrypt, Key2); }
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
