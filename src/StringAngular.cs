/*
 * Converts between decimal degrees and a degrees-minutes-seconds string whose delimiters come from
 * resources.
 */
using System;

namespace BelriRio
{
    public class StringAngular
    {
        /*将角度值转换为：度-分-秒*/
        public static string FormatDMS(Double angle)
        {
            // Normalises to [0, 360): -30 becomes 330, 725 becomes 5.
            while(angle < 0)
            {
                angle +=360;
            }
            while(angle >= 360)
            {
                angle -=360;
            }
          
            int degrees=Convert.ToInt32(Math.Floor(angle));
            int minutes=Convert.ToInt32(Math.Floor((angle-degrees)*60));
            double seconds=Math.Round((((angle-degrees)*60) - minutes)*60,2);
            // Rounding to two places can yield 60 seconds, so values carry upward: 359.9999999
            // gives 59.99… seconds, rounded to 60.00, which becomes 0 seconds, 60 then 0 minutes,
            // and 360 then 0 degrees.
            if (seconds >= 60)
            {
                seconds -= 60;
                minutes += 1;
            }
            if (minutes >= 60)
            {
                minutes -= 60;
                degrees += 1;
                if (degrees >= 360)
                    degrees -= 360;
            }

            string format="{0}"+Properties.Resources.str_DelimiterDegree+"{1}"+Properties.Resources.str_DelimiterMinutes+"{2}"+Properties.Resources.str_DelimiterSeconds;

            return string.Format(format,degrees.ToString("D"),minutes.ToString("D2"),seconds.ToString("F2"));
        }

        /*将度-分-秒转换为角度值*/
        public  static double DMSValue(string str)
        {
            double degrees = 0,minutes=0,seconds=0;
            // Only the first character of each delimiter resource is used for splitting; a missing
            // minutes or seconds part counts as zero.
            string[] degree = str.Split(Properties.Resources.str_DelimiterDegree[0]);
            degrees = double.Parse(degree[0]);
            if(degree.Length >= 2)
            {
                string[] minute = degree[1].Split(Properties.Resources.str_DelimiterMinutes[0]);
                minutes = double.Parse(minute[0]);
                if(minute.Length >=2)
                {

                    string[] second = minute[1].Split(Properties.Resources.str_DelimiterSeconds[0]);
                    seconds = double.Parse(second[0]);
                }
            }
            double sign = 1.0;
            // The text check catches a "-0" degrees part, which parses to 0; the sign is applied
            // to minutes and seconds, so -10 degrees with 30 minutes gives -10.5.
            if (degrees < 0 || degree[0].TrimStart().StartsWith("-"))
                sign = -1.0;

            return degrees + sign * (minutes/60 + seconds/(3600));
        }
    }
}
