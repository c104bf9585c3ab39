/*
 * Gathers text and file cryptography helpers into one shared instance. Encrypto and Decrypto form
 * a pair: both rebuild the same Rijndael key and IV from the stored Key and DIV strings, so a
 * string encrypted by one is read back by the other, and the file versions just apply them to a
 * whole text file. The remaining helpers cover DES file streams, RSA through RSACryptoService, RSA
 * key-pair export and a salted MD5 digest in Base64. The Rijndael object is a shared field that
 * each call reconfigures, so overlapping calls on different threads would share it.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using System.Linq;
using NorvaBex.GameClient;

public class SecurityUtils : Singleton<SecurityUtils>
{
    //密钥
    //IV向量
    private SymmetricAlgorithm mobjCryptoService = new RijndaelManaged();
    private string Key = "PLACEHOLDER_KEY";
    private string DIV = "PLACEHOLDER_IV";
    public void EncryptFile(string inName, string outName)
    {
        // Reads the whole input as text and writes the Base64 ciphertext as text, so the output
        // file can be passed back to DecryptFile.
        File.WriteAllText(outName, Encrypto(File.ReadAllText(inName)));
    }
    public void DecryptFile(string inName, string outName)
    {
        File.WriteAllText(outName, Decrypto(File.ReadAllText(inName)));
    }
    private void EncryptData(String inName, string outName, byte[] desKey, byte[] desIV)
    {
        // Reads the whole input file into memory and writes it through a DES encryptor. The
        // encryptor stream must be closed before fileOut, so the final padded block is written.
        Debug.Log("desKey > " + desKey.Length + "  desIV >>  " + desIV.Length);
        //创建文件字节流 作为被加密数据
        FileStream fileIn = new FileStream(inName, FileMode.Open, FileAccess.Read);
        //创建一个和要加密文件大小相同的空白字节数组  存储读取的字节流数据
        byte[] bin = new byte[fileIn.Length];
        //把数据流中的数据读取到 字节数组中
        fileIn.Read(bin, 0, bin.Length);
        fileIn.Close();
        //创建输出字节流 做加密操作  和保存加密后的文件
        FileStream fileOut = new FileStream(outName, FileMode.Create, FileAccess.Write);
        fileOut.SetLength(0);

        //创建 des对象  提供des加密方法
        DES desEncrypt = new DESCryptoServiceProvider();

        //得到加密流对象
        CryptoStream encStream = new CryptoStream(fileOut, desEncrypt.CreateEncryptor(desKey, desIV), CryptoStreamMode.Write);
        encStream.Write(bin, 0, bin.Length);
        encStream.Close();
        fileOut.Close();
    }

    private void DecryptData(String inName, string outName, byte[] desKey, byte[] desIV)
    {
        Debug.Log("desKey > " + desKey + "  desIV >>  " + desIV);
        FileStream fileIn = new FileStream(inName, FileMode.Open, FileAccess.Read);
        FileStream fileOut = new FileStream(outName, FileMode.Create, FileAccess.Write);
        fileOut.SetLength(0);

        byte[] bin = new byte[100];
        long lOffset = 0;
        long lFilelenght = fileIn.Length;

        int len;
        //创建解密数据的DES对象
        DES desDecrypt = new DESCryptoServiceProvider();

        //创建数据解密输出流
        CryptoStream Stream = new CryptoStream(fileOut, desDecrypt.CreateDecryptor(desKey, desIV), CryptoStreamMode.Write);
        // Decrypts in chunks of up to 100 bytes, adding the count Read actually returns, until the
        // whole input length has been consumed.
        while (lOffset < lFilelenght)
        {
            len = fileIn.Read(bin, 0, 100);
            Stream.Write(bin, 0, len);
            lOffset += len;
        }
        Stream.Close();
        fileOut.Close();
        fileIn.Close();
    }
    /// <summary>
    /// GenerateKey is called only to learn the algorithm's current key length. The stored string is
    /// then cut or padded with spaces to that many ASCII bytes. For example, with a length of 32, a
    /// 10-character string gets 22 trailing spaces.
    /// </summary>
    private byte[] GetLegalKey()
    {
        string sTemp = Key;
        mobjCryptoService.GenerateKey();
        int KeyLength = mobjCryptoService.Key.Length;

        if (sTemp.Length > KeyLength)
            sTemp = sTemp.Substring(0, KeyLength);
        else if (sTemp.Length < KeyLength)
            sTemp = sTemp.PadRight(KeyLength, ' ');

        return ASCIIEncoding.ASCII.GetBytes(sTemp);

    }
    //输入向量的处理
    private byte[] GetLegalIV()
    {
        // Sizes the IV string the same way as GetLegalKey, using the length of a freshly generated
        // IV.
        string sTemp = DIV;
        mobjCryptoService.GenerateIV();
        int IVLength = mobjCryptoService.IV.Length;

        if (sTemp.Length > IVLength)
            sTemp = sTemp.Substring(0, IVLength);
        else if (sTemp.Length < IVLength)
            sTemp = sTemp.PadRight(IVLength, ' ');

        return ASCIIEncoding.ASCII.GetBytes(sTemp);
    }

    public string Encrypto(string Source)
    {
        byte[] bytIn = System.Text.UTF8Encoding.UTF8.GetBytes(Source);
        MemoryStream ms = new MemoryStream();
        // The key and IV are rebuilt on every call, from the same strings Decrypto uses, so the
        // two always match.
        mobjCryptoService.Key = GetLegalKey();
        mobjCryptoService.IV = GetLegalIV();
        ICryptoTransform encrypto = mobjCryptoService.CreateEncryptor();

        CryptoStream cs = new CryptoStream(ms, encrypto, CryptoStreamMode.Write);
        cs.Write(bytIn, 0, bytIn.Length);
        // Flushing writes the final padded block into ms. Without it the last bytes of the
        // ciphertext would be missing.
        cs.FlushFinalBlock();

        ms.Close();

        // ToArray still returns the buffer after the MemoryStream is closed.
        byte[] bytOut = ms.ToArray();

        return Convert.ToBase64String(bytOut);
    }
    public string Decrypto(string Source)
    {
        byte[] bytIn = System.Convert.FromBase64String(Source);
        MemoryStream ms = new MemoryStream(bytIn, 0, bytIn.Length);

        mobjCryptoService.Key = GetLegalKey();
        mobjCryptoService.IV = GetLegalIV();
        ICryptoTransform encrypto = mobjCryptoService.CreateDecryptor();

        // The reverse of Encrypto: Base64 decode, decrypt, then read the plaintext back as a
        // string through StreamReader.
        CryptoStream cs = new CryptoStream(ms, encrypto, CryptoStreamMode.Read);
        StreamReader sr = new StreamReader(cs);

        return sr.ReadToEnd();
    }

#region 成员函数

    public string Encry_RSA(string source)
    {
        RSACryptoService cs = new RSACryptoService();
        return cs.Encrypt(source);
    }
    public string Decry_RSA(string source)
    {
        RSACryptoService cs = new RSACryptoService();
        return cs.Decrypt(source);
    }

    /// <summary>
    /// A new RSACryptoServiceProvider creates a fresh key pair. The public blob excludes the
    /// private parameters, while the private blob and par include them.
    /// </summary>
    public void CreateKeyPair(out string privateKey, out string publicKey, out RSAParameters par)
    {
        privateKey = "";
        publicKey = "";
        RSACryptoServiceProvider cs = new RSACryptoServiceProvider();
        publicKey = Convert.ToBase64String(cs.ExportCspBlob(false));
        privateKey = Convert.ToBase64String(cs.ExportCspBlob(true));
        par = cs.ExportParameters(true);
    }

    public string Encry_MD5(string source, string salt = null)
    {
        MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();
        StringBuilder sBuilder = new StringBuilder();
        sBuilder.Append(source);
        // A null salt adds nothing, so Encry_MD5(s) equals Encry_MD5(s, null). An empty salt gives
        // the same digest as no salt.
        if (salt != null)
        {
            sBuilder.Append(salt);
        }
        // MD5 gives 16 bytes, so the result is always a 24-character Base64 string.
        return Convert.ToBase64String(MD5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(sBuilder.ToString()), 0, System.Text.Encoding.UTF8.GetBytes(sBuilder.ToString()).Length));
    }

#endregion
}
