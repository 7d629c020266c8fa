namespace NorvaDex.Utils
{
    /// <summary>
    /// 提供各种有关时间格式化的辅助方法
    /// </summary>
    public sealed class TimeUtil
    {
        private const string ZERO = "0";
        private const string DOUBLE_ZERO = "00";

        /// <summary>
        /// 构造方法私有化 不允许实例化
        /// </summary>
        private TimeUtil()
        {
        }

        /// <summary>
        /// 将指定时间格式为字符串
        /// </summary>
        /// <param name="time">单位：毫秒</param>
        /// <param name="milliSecondsDigitNum">毫秒字符串位数:只能为1 2 3</param>
        /// <param name="isShowHour">是否显示小时数</param>
        /// <returns>形式为: hh:mm:ss:SSS</returns>
        public static string FormatMilliSecondsToString(int time, int milliSecondsDigitNum = 2, bool isShowHour = false)
        {
            // Whole seconds go to FormatSecondToString and the remainder is milliseconds; 83450 ms
            // with two digits gives "01:23:45".
            int sec = time / 1000;
            int millis = time % 1000;
            if (milliSecondsDigitNum == 1)
            {
                // One digit keeps only tenths and needs no padding, so 83450 ms gives "01:23:4".
                millis /= 100;
                return string.Format("{0}:{1}", FormatSecondToString(sec, isShowHour), millis);
            }
            else if (milliSecondsDigitNum == 2)
            {
                // Two digits keep hundredths, and values below 10 are padded, so 5 becomes "05".
                millis /= 10;
                return string.Format("{0}:{1}", FormatSecondToString(sec, isShowHour), millis < 10 ? ZERO + millis : millis.ToString());
            }
            // Any digit count other than 1 or 2 falls through to three digits, padded to width
            // three: 7 ms gives "007".
            return string.Format("{0}:{1}", FormatSecondToString(sec, isShowHour), millis < 10 ? DOUBLE_ZERO + millis : millis < 100 ? ZERO + millis : millis.ToString());
        }

        /// <summary>
        /// 将指定时间格式为字符串
        /// </summary>
        /// <param name="seconds">单位：秒 用于表示较大的时间 hh:mm:ss</param>
        /// <param name="isShowHour">是否显示小时数</param>
        /// <returns>形式为: hh:mm:ss</returns>
        public static string FormatSecondToString(int seconds, bool isShowHour = true)
        {
            // Splits into minutes and leftover seconds; 125 gives min 2, sec 5, shown as "02:05".
            int min = seconds / 60;
            int sec = seconds - min * 60;
            string ret = string.Empty;
            // Under an hour, or without the hour, the result is mm:ss; the minutes then run on past
            // 59, so 3725 gives "62:05".
            if (min < 60 || !isShowHour)
                ret = string.Format("{0}:{1}", min < 10 ? ZERO + min : min.ToString(), sec < 10 ? ZERO + sec : sec.ToString());
            else if(isShowHour)
            {
                // 3725 seconds gives hour 1, min 2, sec 5, shown as "1:02:05"; the hour is not
                // padded.
                int hour = seconds / 3600;
                min -= (hour * 60);
                ret = string.Format("{0}:{1}:{2}", hour, min < 10 ? ZERO + min : min.ToString(), sec < 10 ? ZERO + sec : sec.ToString());
            }
            return ret;
        }
    }
}
