/*
 * Builds an achievement's display text and link from stored string resource ids and its numeric
 * Value. The unit and the precision come from the global MetricUnits setting, read on each call.
 */
using System;
using Android.Content;

namespace Bravodex.Classes
{
    public class AchievementItem
    {
        public double Value;

        public int TitleResId;
        public int MsgCodeId;
        public int ImageId;
        public int WikiUrlId;

        public string Credit;

        public string GetText( Context context )
        {
            string msg = context.Resources.GetString( MsgCodeId );
            string f = context.Resources.GetString( TitleResId );
            // The title fills %1 in the message template; f is then reused to hold the formatted
            // Value.
            string en = msg.Replace( "%1", f );

            if ( GlobalItems.S.MetricUnits )
            {
                // Below 1000 one decimal is kept, and from 1000 up none is, so 999.9 and 1000 take
                // different formatters.
                if ( Value < 1000 )
                {
                    f = Units.MeterOneDecimal().ConvertPlainText( Value, true );
                }
                else
                {
                    f = Units.MeterNoDecimals().ConvertPlainText( Value, true );
                }
            }
            else
            {
                if ( Value < 1000 )
                {
                    f = Units.FeetOneDecimal().ConvertPlainText( Value, true );
                }
                else
                {
                    f = Units.FeetNoDecimals().ConvertPlainText( Value, true );
                }
            }


            return en + " (" + f + ").";
        }

        public string GetURL( Context context )
        {
            return context.Resources.GetString( WikiUrlId );
        }
    }
}
