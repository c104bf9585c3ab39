using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// RSA with the game's own key pair (PKCS#1 v1.5): Encrypt gives base64 text, Decrypt takes it
/// back. Every instance holds the same key, so text one instance encrypts another decrypts.
/// Text longer than one RSA block is encrypted block by block.
/// </summary>
public class RSACryptoService
{
    private const string KeyXml = "<RSAKeyValue>"
        + "<Modulus>0cZC/j/V7erX/5D2p3V/x9LhCDICqVC2/OyQYgtUK+S2FvjmsAvl/11EJ2dgz81LH7l79g23YIT1JRg7M9yGhnPTMXMpZry00JJyItoxDYozogPvAi8C99GLhQCXped0RYnVStXkKZs2oNZ5xAV6cT4KSalQBNfU89QAmEZ2Y/E=</Modulus>"
        + "<Exponent>AQAB</Exponent>"
        + "<P>7oZn/M0BmeRvJwFiI3qXLpPBdA83sGNfzqML5Yeu4rg7fT0VSPopSr2XJn2ELaWSXI5Py5kv3kaEsbNeL+tPIQ==</P>"
        + "<Q>4SShvMvr3AkQpG8CiDbTIy5l/FTmysdIqKK7pHm2dlbDVDfPT46wJbL6sAw/ubx6NmbZJjbspwl0Urnxx1OK0Q==</Q>"
        + "<DP>eOJJRUeorhOleYEr+Yshn4tmmak0sgJLBfCAEP2o1mJEU/5nESsnTiezuOAX4wJsoNfG/QpPxji6+0xKScLZwQ==</DP>"
        + "<DQ>LpR8nen2v0xk1BBfjr0BC9tSoFUUdsmqP7GDbvD7jho/SVJOouAbk4EnGns+R/g1tMGslZpxddGf7mmoGxwusQ==</DQ>"
        + "<InverseQ>lEaKiv+SPAUFvByllMJiCBbCFpcnTPDzYdYhXPiGfzHt4R0WzxrEISspIaL8N8E64QUC28NbEkJeA+UEDQdTxg==</InverseQ>"
        + "<D>RUKWf+eHtIPjSQgNyABtbgZcMh6A7nIt2Jgqm5Rt+AgNbsxDLkDfcU7T38asGjAH67OMEBM7Rmzfm53Cfj8DUuv4LhWAc+pAiJUMKESl87gBD52DL+cDNj/x4roypaHeIllhyp/bdD6LIgyyqvdEyogJ88FiQ8xrB3xdfnRZPAE=</D>"
        + "</RSAKeyValue>";

    private readonly RSACryptoServiceProvider _rsa = new RSACryptoServiceProvider();

    public RSACryptoService()
    {
        _rsa.FromXmlString(KeyXml);
    }

    public string Encrypt(string source)
    {
        byte[] data = Encoding.UTF8.GetBytes(source);
        // PKCS#1 v1.5 padding takes 11 bytes of each block.
        int blockSize = _rsa.KeySize / 8 - 11;
        List<byte> result = new List<byte>();
        for (int offset = 0; offset < data.Length; offset += blockSize)
        {
            byte[] block = new byte[Math.Min(blockSize, data.Length - offset)];
            Array.Copy(data, offset, block, 0, block.Length);
            result.AddRange(_rsa.Encrypt(block, false));
        }
        return Convert.ToBase64String(result.ToArray());
    }

    public string Decrypt(string source)
    {
        byte[] data = Convert.FromBase64String(source);
        int blockSize = _rsa.KeySize / 8;
        List<byte> result = new List<byte>();
        for (int offset = 0; offset < data.Length; offset += blockSize)
        {
            byte[] block = new byte[Math.Min(blockSize, data.Length - offset)];
            Array.Copy(data, offset, block, 0, block.Length);
            result.AddRange(_rsa.Decrypt(block, false));
        }
        return Encoding.UTF8.GetString(result.ToArray());
    }
}
