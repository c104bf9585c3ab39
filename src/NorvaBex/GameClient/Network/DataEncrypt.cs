namespace NorvaBex.GameClient.Network
{
    /// <summary>
    /// The gate's key exchange. The MT_CLIENTKEY payload is the key version (int32) and the
    /// verify code (int16), both big-endian like the rest of the framing; DecryptKey hands them
    /// to NetVerify, KeyReset drops the key when the connection closes.
    /// </summary>
    public class DataEncrypt
    {
        public bool DecryptKey(byte[] data)
        {
            if (data == null || data.Length < 6)
            {
                return false;
            }
            int ver = (data[0] << 24) | (data[1] << 16) | (data[2] << 8) | data[3];
            short code = (short)((data[4] << 8) | data[5]);
            return NetVerify.Verify_SetCode(ver, code);
        }

        public void KeyReset()
        {
            NetVerify.Verify_Reset();
        }
    }
}
