namespace LibBLE
{
    /// <summary>
    /// One device seen by a scan.
    /// </summary>
    public class BLEInfo
    {
        /// <summary>
        /// The advertised local name.
        /// </summary>
        public string Name { get; set; }

        public short RSSI { get; set; }

        /// <summary>
        /// The 48-bit device address; FrmMain and the INI keep it as decimal text.
        /// </summary>
        public ulong BluetoothAddress { get; set; }

        /// <summary>
        /// The address as text, for example 00:1A:2B:3C:4D:5E.
        /// </summary>
        public string MacAddress
        {
            get
            {
                string Hex = BluetoothAddress.ToString("X12");
                string Result = Hex.Substring(0, 2);
                for (int i = 2; i < 12; i += 2)
                {
                    Result += ":" + Hex.Substring(i, 2);
                }
                return Result;
            }
        }
    }
}
