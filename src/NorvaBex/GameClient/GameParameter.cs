/*
 * Holds one shared constant for the client–server time offset.
 */
using System;

namespace NorvaBex.GameClient
{
    class GameParameter
    {
        /// <summary>
        /// 客户端的时间比服务器慢了8个小时。客户端服务器时间偏差
        /// </summary>
        public const Int32 TIME_DEVITAION = 28800000;
    }
}
