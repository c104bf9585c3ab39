/*
 * Holds static helpers that share no state. Two of them turn a string or a file into a
 * 32-character lowercase hex MD5 digest. Two more convert between millisecond counts, dates and
 * second differences. The last opens or closes the reconnect panel by sending JSON through
 * GlobalCSharpCallLua.
 */
using System;
using System.IO;
using System.Text;
using System.Security;
using System.Security.Cryptography;
using SimpleJson;

namespace NorvaBex.GameClient
{
    public static class Util
    {
        public static string md5(string source)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            // The text is hashed as UTF-8. Each byte becomes two hex digits, so 0x0a gives "0a",
            // and 16 bytes make 32 characters; the final PadLeft(32) never adds anything.
            byte[] data = System.Text.Encoding.UTF8.GetBytes(source);
            byte[] md5Data = md5.ComputeHash(data, 0, data.Length);
            md5.Clear();

            string destString = "";
            for (int i = 0; i < md5Data.Length; i++)
            {
                destString += System.Convert.ToString(md5Data[i], 16).PadLeft(2, '0');
            }
            destString = destString.PadLeft(32, '0');
            return destString;
        }

        public static string md5file(string file)
        {
            try
            {
                // The file is opened read-only. Any failure, including a missing file, is rethrown
                // as a plain Exception that keeps only the original message.
                System.IO.FileStream fs = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                byte[] hash = md5.ComputeHash(fs);
                fs.Close();

                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    // "x2" yields the same lowercase two-digit form as md5 above, so both digests
                    // compare equal for the same bytes.
                    stringBuilder.Append(hash[i].ToString("x2"));
                }
                return stringBuilder.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception("md5file() fail, error:" + ex.Message);
            }
        }

        /// <summary>
        /// 将long型值转换为DateTime
        /// </summary>
        /// <param name="target">时间</param>
        /// <returns></returns>
        public static DateTime ParseDateTime(this long target)
        {
            // The base is 1970-01-01 08:00 in local time. ToLocalTime leaves it unchanged because
            // its Kind is already Local. For example, target 3,600,000 gives 09:00 on that day,
            // whatever the machine's zone.
            DateTime basic = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Local));

            // Negative values give times before the base.
            TimeSpan interval = TimeSpan.FromMilliseconds(target);
            return basic + interval;
        }
        /// <summary>
        /// 获取2个日期相差的秒数
        /// </summary>
        /// <param name="dateBegin"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        public static long DateDiff(DateTime dateBegin, DateTime dateEnd)
        {
            TimeSpan begin = new TimeSpan(dateBegin.Ticks);
            TimeSpan end = new TimeSpan(dateEnd.Ticks);
            // The result is begin minus end, so it is positive when dateBegin is later: 10:00:05
            // and 10:00:00 give 5. The fraction is cut toward zero, and DateTimeKind is ignored.
            return (long)begin.Subtract(end).TotalSeconds;
        }

        public static void ShowReconnectPanel(bool isShow, string content, float time = 2.0f, bool isSelfHide = true)
        {
            if (isShow)
            {
                // Lua opens the panel from this JSON, naming the UI and its settings. Closing goes
                // by the same UI name.
                JsonObject jb = new JsonObject();
                jb["uiName"] = "ReconnectPanel";
                jb["content"] = content;
                jb["time"] = time;
                jb["isSelfHide"] = isSelfHide;
                GlobalCSharpCallLua.Get().CLOpenUIAsyncOfS(jb.ToString());
            }
            else
            {
                GlobalCSharpCallLua.Get().CloseUI("ReconnectPanel");
            }
        }
    }
}
