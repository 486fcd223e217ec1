/*
 * Holds the configuration and the observed state of an AT modem. ATModemSettings gathers the
 * interface parameters, the priority, the DTR handling mode, the DSR, DCD and hardware-handshake
 * switches, and the SIM PIN. ATModemState records status, signal quality, identity strings and
 * registration status. Its Status setter marks the first move out of Unknown, so the next
 * GetInfoXML call writes the full identity. It also clears the identity data when the status
 * returns to Unknown. The copy constructor takes a snapshot of another state, and GetHashCode is
 * derived from ToString.
 */
using System;


namespace GALDELIX
{
    class ATModemSettings
    {
        public string InterfaceParams;

        public sbyte Priority;

        /// <summary>
        /// Метод, использующийся для определения готовности модема
        /// </summary>
        internal byte _DtrMode = (byte)DtrModes.DontUse;
        /// <summary>
        /// Способы использования линии DTR
        /// </summary>
        public enum DtrModes : byte
        {
            DontUse = 0,
            SwitchToATMode,
            HandUp
        }

        /// <summary>
        /// Write-only: the chosen mode is stored as its byte value in _DtrMode, and there is no
        /// getter.
        /// </summary>
        public DtrModes DtrMode
        {
            set
            {
                this._DtrMode = (byte)value;
            }
        }
        /// <summary>
        /// Верно, если необходимо использовать линию DSR для определения, занят модем или нет
        /// </summary>
        public bool UseDsrForGetModemMode = false;
        /// <summary>
        /// Верно, если необходимо использовать DCD для обеспечения детекции несущей
        /// </summary>
        public bool UseDcdForCarrierDetect = false;
        /// <summary>
        /// Верно, если необходимо использовать аппаратное квитирование
        /// </summary>
        public bool UseHardwareHandshake = false;
        /// <summary>
        /// Содержит PIN-код СИМ-карты
        /// </summary>
        public UInt32 PINCode;
    }

    class ATModemState
    {
        /// <summary>
        /// Set to 2 by the Status setter when the status leaves Unknown; GetInfoXML treats 2 as a
        /// demand for full output, and the copy constructor carries it over.
        /// </summary>
        internal byte m_lastChangesType = 0;
        public int ModemID;
        public sbyte Priority;
        internal StateEnum m_Status;
        public StateEnum Status
        {
            get { return m_Status; }

            set
            {
                // Only a change from Unknown to a known status sets the change type; any other
                // transition leaves m_lastChangesType as it was.
                if ((m_Status == StateEnum.Unknown) && (value != StateEnum.Unknown)) m_lastChangesType = 2;
                m_Status = value;
                // Returning to Unknown drops the identity and operator data only when Manufacturer
                // is set; with a null Manufacturer the other fields are left untouched.
                if (m_Status == StateEnum.Unknown && this.Manufacturer != null)
                {
                    this.Manufacturer = null;
                    this.FWVersion = null;
                    this.TAModel = null;
                    this.IMEI = 0;
                    this.Operator = null;
                }
            }
        }

        public bool IsReady
        {
            get { return Status == StateEnum.Ready; }
        }

        public bool IsBusy
        {
            // Busy covers only the two communication statuses, CommCSD and CommVoice.
            get { return Status == StateEnum.CommCSD || Status == StateEnum.CommVoice; }
        }

        public long TimeStampMS;
        /// <summary>
        /// The low 16 bits hold the signal level code and the high 16 bits the BER code, as
        /// unpacked by GetInfoXML.
        /// </summary>
        public uint LevelAndBERPackedValue;
        public string Manufacturer;
        public string FWVersion;
        public string TAModel;
        public UInt64 IMEI;
        public string Operator;
        public UniATModem.GsmRegStatus GsmStatus = UniATModem.GsmRegStatus.Undefined;

        /// <summary>
        /// Builds one tab-indented, self-closing ModemInfo element. Identity attributes appear when
        /// fullInfo is true or after the first move out of Unknown. Operator, GsmStatus, level and
        /// BER appear only in Ready status.
        /// </summary>
        public string GetInfoXML(bool fullInfo)
        {
            if (this.m_lastChangesType == 2) fullInfo = true;
            string ret = string.Format("\t<ModemInfo ModemID='{0}' TimeStampMS='{1}' Status='{2}'", ModemID, TimeStampMS, Status);
            if (Status != StateEnum.Unknown)
            {
                if (fullInfo)
                {
                    ret += string.Format(" Manufacturer='{0}' FWVersion='{1}' TAModel='{2}' IMEI='{3}'", Manufacturer, FWVersion, TAModel, IMEI);
                }
                if (m_Status == StateEnum.Ready)
                {
                    if (!string.IsNullOrEmpty(Operator))
                    {
                        ret += string.Format(" Operator='{0}'", Operator);
                    }
                    // Code 99 yields an empty level; otherwise level = -113 + 2 * code, so code 15
                    // gives -83.
                    string Level = (LevelAndBERPackedValue & 0xFFFF) == 99 ? string.Empty : (-113 + (LevelAndBERPackedValue & 0xFFFF) * 2).ToString();
                    string ber = string.Empty;
                    // Codes 0 to 6 map to BER ranges whose bounds double at each step; any other
                    // code, such as 99, leaves BER empty.
                    switch (LevelAndBERPackedValue >> 16)
                    {
                        case 0: ber = "0..0,2%"; break;
                        case 1: ber = "0,2%..0,4%"; break;
                        case 2: ber = "0,4..0,8%"; break;
                        case 3: ber = "0,8%..1,6%"; break;
                        case 4: ber = "1,6%..3,2%"; break;
                        case 5: ber = "3,2..6,4%"; break;
                        case 6: ber = "6,4..12,8%"; break;
                    }

                    ret += string.Format(" GsmStatus='{0}' Level='{1}' BER='{2}'", this.GsmStatus, Level, ber);
                }
            }
            ret += "/>";
            return ret;
        }

        public ATModemState() { }
        /// <summary>
        /// A new instance starts with null strings, so each string is copied only when the source
        /// string is non-null; null source fields stay null.
        /// </summary>
        public ATModemState(ATModemState src)
        {
            this.ModemID = src.ModemID;
            this.Priority = src.Priority;
            this.m_lastChangesType = src.m_lastChangesType;
            this.m_Status = src.m_Status;
            this.TimeStampMS = src.TimeStampMS;
            this.LevelAndBERPackedValue = src.LevelAndBERPackedValue;
            this.GsmStatus = src.GsmStatus;
            this.IMEI = src.IMEI;
            if (this.Manufacturer != src.Manufacturer)
                this.Manufacturer = string.Copy(src.Manufacturer);
            if (this.FWVersion != src.FWVersion)
                this.FWVersion = string.Copy(src.FWVersion);
            if (this.TAModel != src.TAModel)
                this.TAModel = string.Copy(src.TAModel);
            if (this.Operator != src.Operator)
                this.Operator = string.Copy(src.Operator);
        }

        public override string ToString()
        {
            return string.Format("ModemID={0}; Status={1}; GsmStatus={2}; Manufacturer={3}",
                ModemID, this.m_Status, this.GsmStatus, this.Manufacturer);
        }

        /// <summary>
        /// The hash follows ToString, so states with equal ModemID, Status, GsmStatus and
        /// Manufacturer hash alike whatever their other fields hold.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }
    }
}
