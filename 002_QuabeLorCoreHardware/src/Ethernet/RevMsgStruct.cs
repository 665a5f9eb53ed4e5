using System;

namespace QuabeLor.Core.Hardware.Ethernet
{
    //whole message info
    public struct RevMsgStruct
    {
        public string sCodeData;		//Data read
        public int nAntenna;			//Antenna
        public DateTime tBeginTime;		//Date and Time of when the card repeated
        public DateTime tLastTime;	//date and Time of last card repeat
        /// <summary>
        /// Repeat interval in milliseconds.
        /// </summary>
        public long nRepeatTime;		//Repeat time, ms
    }
}
