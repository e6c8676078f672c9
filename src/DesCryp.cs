/*
 * Offers two string transforms. The first is DES encryption with a fixed key and IV, which writes
 * the cipher bytes as decimal numbers joined by dashes, along with its reverse. The second,
 * enc_string, swaps each adjacent pair of characters.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Data;
namespace IxreVio
{
    public class DESCryp
    {
        private byte[] _key = { 1, 2, 3, 4, 5, 6, 7, 8 };
        private byte[] _iv = { 8, 7, 6, 5, 4, 3, 2, 1 };

        public string EnCryp(string enStr)
        {
            DESCryptoServiceProvider descsp = new DESCryptoServiceProvider();
            ICryptoTransform desencrypt = descsp.CreateEncryptor(this._key, this._iv);
            byte[] bytes = Encoding.UTF8.GetBytes(enStr);
            byte[] baEncrypted = desencrypt.TransformFinalBlock(bytes, 0, bytes.Length);
            StringBuilder ret = new StringBuilder();
            // DES here uses its default PKCS7 padding, so the output is always at least one 8-byte
            // block and index 0 exists even for empty input.
            ret.Append(baEncrypted[0]);
            for (int x = 1; x < baEncrypted.Length; x++)
                ret.Append("-" + baEncrypted[x]);
            return ret.ToString();
        }

        public string DeCryp(string deStr)
        {
            DESCryptoServiceProvider descsp = new DESCryptoServiceProvider();
            ICryptoTransform desdecrypt = descsp.CreateDecryptor(this._key, this._iv);
            // Expects exactly the dash-joined decimal format. A token that is not a number from 0
            // to 255 makes byte.Parse throw, and a byte count that is not a whole number of blocks
            // makes decryption throw.
            string[] sInput = deStr.Split("-".ToCharArray());
            int decryptLength = sInput.Length;
            byte[] baDecrypted = new byte[decryptLength];
            for (int x = 0; x < decryptLength; x++)
                baDecrypted[x] = byte.Parse(sInput[x]);
            byte[] baFDecrypted = desdecrypt.TransformFinalBlock(baDecrypted, 0, decryptLength);
            return Encoding.UTF8.GetString(baFDecrypted);
        }

        public string enc_string(string mystring)
        {
            if (mystring == null)
            {
                return string.Empty;
            }
            // Strings shorter than two characters come back unchanged.
            if (mystring.Length < 2)
            {
                return mystring;
            }
            string ss = string.Empty;
            bool flag = true;
            // Swaps pairs: "abcd" becomes "badc". With odd length, the last character stays put:
            // "abc" becomes "bac" (i=0 takes 'b', i=1 takes 'a', i=2 is last and takes 'c').
            // Applying it twice returns the input.
            for (int i = 0; i < mystring.Length; i++)
            {
                if (flag)
                {
                    if (i < mystring.Length - 1)
                    {
                        ss = ss + mystring.Substring(i + 1, 1);
                    }
                    else
                    {
                        ss = ss + mystring.Substring(i, 1);
                    }
                    flag = !flag;
                }
                else
                {
                    ss = ss + mystring.Substring(i - 1, 1);
                    flag = !flag;
                }
            }
            return ss;
        }



    }
}
