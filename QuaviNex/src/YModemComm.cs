namespace QuaviNex {

    using System;
    using System.IO;
    using System.Diagnostics;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using BelteVio;

    /// <summary>
    /// Handles one YModem session over a single serial port. The methods block with Thread.Sleep
    /// and call Application.DoEvents, so UI events, including a change of Abort, are processed
    /// while they run.
    /// </summary>
    class YModemComm {

        // byte (control char) values used by YModem communication:

        /// <summary>Start of a 128 byte block of data</summary>
        const byte SOH = 0x01;

        /// <summary>Start of a 1024 byte block of data</summary>
        const byte STX = 0x02;

        /// <summary>End of transmission</summary>
        const byte EOT = 0x04;

        /// <summary>ACK a transmission was successfull</summary>
        const byte ACK = 0x06;

        /// <summary>Carriage Return - the linux way of saying "start" the transfere</summary>
        const byte CR = 0x0D;

        /// <summary>NAK a transmission was not successfull</summary>
        const byte NAK = 0x15;

        /// <summary>Cancel transmission</summary>
        const byte CAN = 0x18;

        /// <summary>ESC - user has canceled the transmission</summary>
        const byte ESC = 0x1B;
        
        // Definition of results to individual transfere steps

        /// <summary>A timeout occurred on the com port while awaiting transfere</summary>
        internal const int YMTIMEOUT	=	0x0001;
        /// <summary>Unacceptable (ie. not SOH,STX,or EOT) char received while transfereing</summary>
        internal const int YMBADCHAR	=	0x0002;
        /// <summary>The process was canceled by the user pressing ESC</summary>
        internal const int YMABORT		=	0x0004;
        /// <summary>A NAK was received by the sender instead of an ACK - meaning we should try retransmission</summary>
        internal const int YMNOACK		=	0x0008;
        /// <summary>Calculated CRC did not match recieved CRC</summary>
        internal const int YMCRC		=	0x0010;
        /// <summary>Invalid block counter recieved</summary>
        internal const int YMBLKCNT		=	0x0020;
        /// <summary>Initial 'C' not recieved from receiver when sender awaits connection</summary>
        internal const int YMINITERR	=	0x0040;
        /// <summary>Too many retrys during a transfer indicates out of sync</summary>
        internal const int YMRETRIES    =   0x0080;

        /// <summary>Sum of the above error conditions</summary>
        public   int CommStatus;


		int				mBaudRate	=	9600;
		System.IO.Ports.SerialPort mCommPort;
        string                  mPortName   =   "Com1";

        // public properties

        public int Retries { get; set; }

        public System.IO.Ports.SerialPort CommPort {
            get {
                // The port is created lazily at 9600 baud, 8N1, from the stored name, so PortName
                // and IsOpen never see null.
                if (mCommPort == null) {
                    mCommPort = new System.IO.Ports.SerialPort(mPortName, mBaudRate, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One);
                }
                return mCommPort;
            }
            set { mCommPort = value; }
        }

        public virtual string PortName {
            get {
                return CommPort.PortName;
            }
            set {
                try {
                    // SerialPort does not allow renaming an open port, so the port is closed first
                    // and stays closed.
                    if(CommPort.IsOpen) {
                        Close();
                    }
                    CommPort.PortName = value;
                    mPortName = value;
                }
                catch(Exception ex) {
                    // Errors are only logged. mPortName is updated only after CommPort accepted
                    // the name.
                    StatusLog.addToStatusLog(ex);
                }
            }
        }

        public bool IsOpen {
            get {
                return CommPort != null && CommPort.IsOpen;
            }
        }

        public bool IsLinked { get; set; }

        public void Close() {
            if(IsOpen) {
                CommPort.Close();
            }
            // DTR is dropped even if the port was already closed.
            CommPort.DtrEnable = false;
        }

        /// <summary>Indicates the user has canceled the transfer</summary>
        public bool Abort { get; set; }

        public YModemComm() {
			CommPort		=	new System.IO.Ports.SerialPort();
			// The port is not open yet, so this only sets the name.
			this.PortName	=	"Com1";
			CommPort.BaudRate	=	mBaudRate;
			CommPort.Parity		=	System.IO.Ports.Parity.None;
			CommPort.DataBits	=	8;
			CommPort.StopBits	=	System.IO.Ports.StopBits.One;
			CommPort.Handshake	=	System.IO.Ports.Handshake.None;
			this.Abort			=	false;
			this.IsLinked		=	false;
			this.Retries		=	10;
		}

		~YModemComm() {
			this.Close();
		}

        /// <summary>
        /// Opens the port and sends CR (or ACK) until the remote answers with
        /// five consecutive 'C' characters, or until 10 seconds have passed.
        /// </summary>
        /// <param name="SendCR">true to send CR, false to send ACK while waiting</param>
        /// <returns>true if the link was established</returns>
        public bool YModemConnect(bool SendCR = true) {
            bool foundC = false;
            byte[] buff = new byte[2];

            IsLinked = false;
            Stopwatch stm = new Stopwatch();
            int CNT = 0;

            stm.Reset();
            stm.Start();
            try {
                if(!this.IsOpen)
                    mCommPort.Open();
                mCommPort.DtrEnable = true;
                mCommPort.DiscardInBuffer();
                mCommPort.DiscardOutBuffer();

                // Read timeouts are swallowed below, so this only bounds a single read.
                mCommPort.ReadTimeout = 300;

                while(!foundC && !Abort) {
                    try {
                        if(!foundC) {
                            if(mCommPort.BytesToRead > 0) {
                                // 0x43 is 'C'. Any other byte resets the count, so five 'C' must
                                // arrive back to back.
                                if(mCommPort.ReadByte() == (byte)0x43) {
                                    CNT++;
                                }
                                else {
                                    CNT = 0;
                                }
                                foundC = (CNT >= 5);
                            }
                        }
                    }
                    catch(TimeoutException) {
                    }
                    // Prods the receiver with one CR (or ACK) about every 10 ms until the run of
                    // 'C' is seen.
                    if(!foundC) {
                        buff[0] = ACK;
                        if(SendCR)
                            buff[0] = CR;
                        mCommPort.Write(buff, 0, 1);
                        Application.DoEvents();
                        Thread.Sleep(10);
                    }
                    // On timeout false is returned, but CommStatus is left unchanged.
                    if(stm.ElapsedMilliseconds > 10000) {
                        BelteVio.StatusLog.addToStatusLog("YModemConnect() timed out waiting for 'C'", StatusLog.LogLevel.ERROR);
                        break;
                    }
                }
            }
            catch(Exception e) {
                // Every failure here, including opening the port, reaches the caller as an
                // IOException naming the port.
                throw (new IOException("YModemConnect(): Error Connecting to " + mCommPort.PortName, e));
            }
            // Abort ends the loop with foundC false, so the caller sees false and CommStatus is
            // YMABORT.
            if(Abort) {
                CommStatus = YMABORT;
            }
            IsLinked = foundC;

            return foundC;
        }

        /// <summary>
        /// End the YModem connection
        /// </summary>
        public void YModemDisconnect() {
            try {
                mCommPort.Close();
            } catch(Exception ex) {
                StatusLog.addToStatusLog(ex);
            }
            IsLinked = false;
        }

        ///<summary>One way of sending a string, converts the string to an array of bytes</summary>
        public bool YModemSend(string str) {
            // Null or empty input returns false without touching the port.
            if(str == null || str == "") return false;
            UTF8Encoding utf = new UTF8Encoding();
            byte[] buf = utf.GetBytes(str);
            StatusLog.addToStatusLog("YModemSend(string): sending \"" + str + "\"", StatusLog.LogLevel.ALL);
            return YModemSend(buf);
        }

        /// <summary>
        /// Sends a buffer with YModem. Waits for the receiver's 'C', then sends
        /// the data in 1024 or 128 byte blocks with CRC, padding the last block
        /// with zeros, and finishes with EOT.
        /// </summary>
        /// <param name="TxBuffer">Complete buffer of chars to send. Terminate
        /// with \0</param>
        /// <returns>true if successful</returns>
        public bool YModemSend(byte[] TxBuffer) {
            int  FileLen=0;
            int  Tries=0;
            int  i=0;
            byte TxBlockNum;
            byte[] blockHeader = new byte[3];
            byte[] crcVal = new byte[2];
            ushort TxCrc;
            int BlockStart = 0;
            Stopwatch  WaitTimer  = new Stopwatch();
            int BlockSize;
            byte[] emptyBlock = new byte[1024];
            for(int ii = 0; ii < 1024; ii++) emptyBlock[ii] = 0;

            CommStatus = 0;
            // Data blocks are numbered from 1, and the byte wraps from 255 to 0 after 255 blocks.
            TxBlockNum = (byte)0x01;

            FileLen = TxBuffer.Length;
            StatusLog.addToStatusLog("YModemSend(): sending " + TxBuffer.Length.ToString() + " Bytes", StatusLog.LogLevel.DEBUG);
            // Wait for intial C indicates receiver is ready
            if(WaitForC() && !Abort) {
                // Drops leftovers from the handshake, such as further 'C' bytes, so they are not
                // taken as a block reply.
                mCommPort.DiscardInBuffer();
                mCommPort.DiscardOutBuffer();
                // Any bit set in CommStatus ends the transfer, so every error path must set one.
                while(CommStatus == 0
                  && BlockStart < FileLen) {
                    Tries = 0;
                    WaitTimer.Restart();
                    // choose block size and start character
                    if(FileLen-BlockStart > 512)	{
                        // YMRETRIES is 0x80, so this is 128 * 8 = 1024 bytes for an STX block.
                        // Both block sizes change if that flag value changes.
                        BlockSize = YMRETRIES*8;
                        blockHeader[0] = STX;
                    }
                    else {
                        // This is 128 bytes for an SOH block, also taken from YMRETRIES.
                        BlockSize = YMRETRIES;
                        blockHeader[0] = SOH;
                    }
                    blockHeader[1] = TxBlockNum;
                    // The second header byte is the one's complement of the block number, e.g.
                    // 0x01 is followed by 0xFE. The receiver rejects a block where the two do not
                    // add up to 0xFF.
                    blockHeader[2] = (byte)~TxBlockNum;
                    // The CRC covers the full BlockSize even when fewer data bytes remain. CalcCRC
                    // counts bytes past the buffer end as 0, which matches the zero padding
                    // written below.
                    TxCrc = CalcCRC(TxBuffer, BlockStart, BlockSize);
                    // The CRC goes out high byte first, and YModemRecieve rebuilds it in the same
                    // order.
                    crcVal[0] = (byte)(TxCrc/256);
                    crcVal[1] = (byte)(TxCrc%256);

                    // The pre-increment allows at most Retries - 1 attempts per block, 9 with the
                    // default of 10. The check after this loop relies on Tries reaching Retries
                    // only when no ACK or CAN came.
                    while(++Tries < Retries && !Abort)	{
                        WaitTimer.Restart();
                        StatusLog.addToStatusLog("YModemSend(): sending block " + TxBlockNum.ToString() + ", block size: " + BlockSize.ToString() + ", Tries: " + Tries.ToString(), StatusLog.LogLevel.DEBUG);
                        try {
                            mCommPort.Write(blockHeader,0,3);
                            Application.DoEvents();
                            Thread.Sleep(10);
                            mCommPort.DiscardInBuffer();
                            if(BlockStart + BlockSize <= FileLen)  {
                                StatusLog.addToStatusLog("   BeginWrite(): " + WaitTimer.Elapsed.Milliseconds.ToString(), StatusLog.LogLevel.DEBUG);
                                mCommPort.Write(TxBuffer, BlockStart, BlockSize);
                                StatusLog.addToStatusLog("   EndWrite(): " + WaitTimer.Elapsed.Milliseconds.ToString(), StatusLog.LogLevel.DEBUG);
                            }
                            else {
                                StatusLog.addToStatusLog("   BeginWrite(): " + WaitTimer.Elapsed.Milliseconds.ToString(), StatusLog.LogLevel.DEBUG);
                                mCommPort.Write(TxBuffer, BlockStart, FileLen-BlockStart);
                                StatusLog.addToStatusLog("   EndWrite(): " + WaitTimer.Elapsed.Milliseconds.ToString(), StatusLog.LogLevel.DEBUG);
                                StatusLog.addToStatusLog("   BeginWrite(): " + WaitTimer.Elapsed.Milliseconds.ToString(), StatusLog.LogLevel.DEBUG);
                                mCommPort.Write(emptyBlock, 0, BlockSize - (FileLen - BlockStart));
                                StatusLog.addToStatusLog("   EndWrite(): " + WaitTimer.Elapsed.Milliseconds.ToString(), StatusLog.LogLevel.DEBUG);
                            }
                            Application.DoEvents();
                            Thread.Sleep(10);
                            mCommPort.Write(crcVal,0,2);
                            Application.DoEvents();
                            // Anything received before the CRC is queued is dropped, so only a
                            // reply after this point is judged.
                            mCommPort.DiscardInBuffer();

                            /*******************  Wait for ACK, NAK, or CAN  ************/
                            i = 0;
                            bool gotReply = false;
                            // WaitTimer was restarted before the header was written, so the 5
                            // second limit includes the write time.
                            while(!gotReply && WaitTimer.ElapsedMilliseconds < 5000 ) {
                                if(mCommPort.BytesToRead > 0) {
                                    i = mCommPort.ReadByte();
                                    switch(i) {
                                    case ACK:
                                    case NAK:
                                    case CAN:
                                        gotReply = true;
                                        break;
                                    default:
                                        StatusLog.addToStatusLog("YModemSend(): unexpected response: " + i.ToString(), StatusLog.LogLevel.ERROR);
                                        break;
                                    }
                                }
                                else {
                                    Application.DoEvents();
                                    Thread.Sleep(20);
                                }
                            }
                            if(WaitTimer.ElapsedMilliseconds >= 5000) {
                                StatusLog.addToStatusLog("YModemSend(): timed out waiting for response after (ms): " + WaitTimer.ElapsedMilliseconds.ToString(), StatusLog.LogLevel.DEBUG);
                            }
                            if(i == ACK) {
                                StatusLog.addToStatusLog("YModemSend(): Got ACK sending block " + TxBlockNum.ToString() + " after (ms): " + WaitTimer.ElapsedMilliseconds.ToString(), StatusLog.LogLevel.DEBUG);
                                BlockStart += BlockSize;
                                TxBlockNum++;
                                break;
                            }
                            else if(i == CAN) {
                                // They said stop, bail out...
                                StatusLog.addToStatusLog("YModemSend(): Got CAN sending block " + TxBlockNum.ToString() + " after (ms): " + WaitTimer.ElapsedMilliseconds.ToString(), StatusLog.LogLevel.DEBUG);
                                // CAN from the receiver ends the block loop through CommStatus,
                                // and no EOT is sent afterwards.
                                CommStatus = YMABORT;
                                break;
                            }
                            else if(i == NAK) {
                                StatusLog.addToStatusLog("YModemSend(): Got NAK sending block " + TxBlockNum.ToString() + " after (ms): " + WaitTimer.ElapsedMilliseconds.ToString(), StatusLog.LogLevel.DEBUG);
                            }
                        }
                        catch(TimeoutException) {
                            BelteVio.StatusLog.addToStatusLog("YModemSend(): Timed out sending block " + TxBlockNum.ToString(), StatusLog.LogLevel.ERROR);
                        }
                        Thread.Sleep(10);

                    } // --> next transmit try
                    Application.DoEvents();
                    if(Abort)	{
                        CommStatus = YMABORT;
                        // CAN tells the receiver to stop. CommStatus is already nonzero, so EOT is
                        // skipped.
                        mCommPort.BaseStream.WriteByte(CAN);
                        break;
                    }
                    if(Tries >= Retries) {
                        // The flag is OR'd in so it sits alongside any earlier bit, and the outer
                        // loop ends because CommStatus is nonzero.
                        CommStatus |= YMRETRIES;
                        BelteVio.StatusLog.addToStatusLog("YModemSend(): failed retries sending block " + TxBlockNum.ToString(), StatusLog.LogLevel.WARN);
                        break;
                    }
                } //end while(CommStatus == 0 && (BlockStart < FileLen))

                if(CommStatus == 0) {
                    // Send EOT out port.  Indicates we died out naturally
                    mCommPort.BaseStream.WriteByte(EOT);
                    StatusLog.addToStatusLog("YModemSend(): sending EOT ", StatusLog.LogLevel.DEBUG);
                    WaitTimer.Restart();
                    // The reply to EOT is read but not inspected; the return value depends only on
                    // CommStatus.
                    mCommPort.ReadTimeout = 1000;
                    try {
                        i = mCommPort.ReadByte();
                    } catch(TimeoutException) {
                        BelteVio.StatusLog.addToStatusLog("YModemSend(): No EOT ACK, sending EOT again", StatusLog.LogLevel.ERROR);
                        mCommPort.BaseStream.WriteByte(EOT);
                    }
                } //end if CommStatus == 0
            } //end if WaitForC
            StatusLog.addToStatusLog("YModemSend(): status=" + CommStatus.ToString(), StatusLog.LogLevel.DEBUG);
            return(CommStatus == 0);
        }

        /// <summary>
        /// Gets the string rx with YModem
        /// </summary>
        public string YModemRecieveString() {
            string rval = "";
            byte[] bytes = YModemRecieve();
            if(bytes != null) {
                UTF8Encoding utf = new UTF8Encoding();
                rval = utf.GetString(bytes);
            }
            // Cutting at the first NUL drops the zero padding of the last block. A null result
            // from YModemRecieve gives "".
            if(rval != "" && rval.IndexOf('\0') >= 0) {
                rval = rval.Substring(0, rval.IndexOf('\0'));
            }
            BelteVio.StatusLog.addToStatusLog("YModemRecieveString() recieved: \"" + rval + "\"", StatusLog.LogLevel.DEBUG);
            return rval;
        }

        /// <summary>
        /// Use this method to start YModem file transfer.  If the receiver
        /// is already running then just call it, otherwise use YModemConnect
        /// first to initialize the transfer.  The data of all recieved blocks
        /// is returned, including any padding the sender added to the last block.
        /// </summary>
        /// <returns>A buffer of the recieved values, or null on failure.</returns>
        public byte[] YModemRecieve() {
            // The buffer is 128 * 8 + 5 = 1029 bytes. A 1024 byte block plus its two CRC bytes
            // uses 1026 of them.
            byte[] BlockBuf = new byte[YMRETRIES*8+5];

            int blockSize = YMRETRIES;
            int RxBlockNum = 0;
            int LastBlockNum = 0;

            bool error = false;
            bool Done = false;
            int Tries = 0;

            byte HeadChr = (byte)0x43;
            int headerByte;
            int i;

            ushort RxCrc;

            Stopwatch  WaitTimer = new Stopwatch();
            MemoryStream buffer = new MemoryStream();

            mCommPort.DiscardInBuffer();
            mCommPort.DiscardOutBuffer();
            mCommPort.ReadTimeout = 5000;
            CommStatus = 0;

            // wait for first block
            HeadChr = (byte)0x43;
            // Sends 'C' every 300 ms, at most 39 times (about 12 s), until any byte arrives.
            while(mCommPort.BytesToRead == 0 && !Abort && ++Tries < 40) {
                mCommPort.BaseStream.WriteByte(HeadChr);
                Thread.Sleep(300);
            }
            if(mCommPort.BytesToRead == 0) {
                CommStatus = YModemComm.YMTIMEOUT;
                error = true;
                BelteVio.StatusLog.addToStatusLog("YmodemRecieve() Timed out waiting for start after sending 'C'", StatusLog.LogLevel.ERROR);
            }
            Tries = 0;
            RxBlockNum = 0;
            LastBlockNum = 0;
            WaitTimer.Start();
            if(CommStatus == 0) {
                while(!Abort && !Done)	{
                    WaitTimer.Restart();
                    // Tries is reset on every ACK and on a repeated block. This ends the transfer
                    // after 11 rounds in a row without either.
                    if(Tries++ > 10) {
                        CommStatus |= YModemComm.YMRETRIES;
                        break;
                    }
                    error = false;
                    // Cleared each round, so an error later recovered by a resend does not fail
                    // the result.
                    CommStatus = 0;
                    try {
                        // Packet header can be an SOH(128) or an STX(1024)
                        headerByte = mCommPort.ReadByte();
                        if(headerByte == YModemComm.STX)   {
                            blockSize = YMRETRIES*8;
                        }
                        else if(headerByte == YModemComm.SOH) {
                            blockSize = YMRETRIES;
                        }
                        else {
                            // If cancel (CAN)..sincerely stop everything...
                            if(headerByte == YModemComm.CAN) {
                                BelteVio.StatusLog.addToStatusLog("YModemRecieve() Got CAN, sending ACK and quitting.", StatusLog.LogLevel.DEBUG);
                                HeadChr = YModemComm.ACK;
                                mCommPort.BaseStream.WriteByte(HeadChr);
                                CommStatus |= YModemComm.YMABORT;
                                break;
                            }
                            if(headerByte == YModemComm.EOT) {
                                // End of Transmit, send ACK and exit loop
                                BelteVio.StatusLog.addToStatusLog("YModemRecieve() Got EOT, sending ACK and quitting.", StatusLog.LogLevel.INFO);
                                HeadChr = YModemComm.ACK;
                                mCommPort.BaseStream.WriteByte(HeadChr);
                                Done = true;
                                CommStatus = 0;
                                break; // normal exit will be only here!!!////////////////
                            }
                            BelteVio.StatusLog.addToStatusLog("YModemRecieve() Got unexpected headChr= " + HeadChr + "; block size: " + blockSize.ToString(), StatusLog.LogLevel.ERROR);
                            error = true;
                            CommStatus |= YModemComm.YMBADCHAR;
                        }
                        if(!error) {
                            // get block numbers
                            while(mCommPort.BytesToRead < 2 && WaitTimer.ElapsedMilliseconds < 1000) { Thread.Sleep(20); }
                            mCommPort.Read(BlockBuf, 0, 2);
                            RxBlockNum = BlockBuf[0];
                            // Same complement rule as the sender: the number and the second byte
                            // must add up to 0xFF.
                            if(((byte)0xFF - RxBlockNum) != BlockBuf[1])  {
                                BelteVio.StatusLog.addToStatusLog("YModemRecieve() BlockNum error: " + RxBlockNum.ToString() + "; reciprocal= " + BlockBuf[1].ToString(), StatusLog.LogLevel.ERROR);
                                error = true;
                                CommStatus |= YModemComm.YMBLKCNT;
                            }
                            else if(RxBlockNum == LastBlockNum) {
                                // means we got confused
                                BelteVio.StatusLog.addToStatusLog("YModemRecieve() Got repeat block num: " + RxBlockNum.ToString() + "; sending ACK and try again.", StatusLog.LogLevel.ERROR);
                                // Drops the rest of the repeated block so it is not read as the
                                // next header.
                                waitForClearLine();
                                // send ACK->resend
                                HeadChr = YModemComm.ACK;
                                mCommPort.BaseStream.WriteByte(HeadChr);
                                Tries = 0;
                                continue;
                            }
                        }
                        if(!error) {
                            // wait for block to be recieved
                            while(mCommPort.BytesToRead < (blockSize+2) && WaitTimer.ElapsedMilliseconds < 3000) { Application.DoEvents(); Thread.Sleep(100); }
                            i = mCommPort.Read(BlockBuf, 0, blockSize+2);
                            // The CRC is rebuilt high byte first, as YModemSend writes it.
                            RxCrc = (ushort)(BlockBuf[blockSize]*256 + BlockBuf[blockSize+1]);

                            if(RxCrc == CalcCRC(BlockBuf, 0, blockSize) ) {
                                LastBlockNum = RxBlockNum;
                                // The whole block is kept, so the sender's zero padding ends up in
                                // the result.
                                buffer.Write(BlockBuf, 0, blockSize);
                            }
                            else { // Error, retry
                                CommStatus |= YMCRC;
                                error = true;
                                BelteVio.StatusLog.addToStatusLog("YModemRecieve() CRC error: RxCRC= " + RxCrc.ToString("X") + "; bytes read: " + i.ToString() + "; bytes left in buffer: " + mCommPort.BytesToRead.ToString(), StatusLog.LogLevel.ERROR);
                            }
                        }
                        // Abort is checked before the reply, so CAN is sent in place of ACK or
                        // NAK.
                        if(Abort)	{
                            waitForClearLine();
                            HeadChr = YModemComm.CAN;
                            mCommPort.BaseStream.WriteByte(HeadChr);
                            BelteVio.StatusLog.addToStatusLog("YModemRecieve() User Abort, sending CAN" + mCommPort.BytesToRead.ToString(), StatusLog.LogLevel.DEBUG);
                            if(Abort)
                                CommStatus = YMABORT;
                            break;
                        }
                        if(error) {
                            // send NAK -> resend
                            waitForClearLine();
                            HeadChr = YModemComm.NAK;
                            mCommPort.BaseStream.WriteByte(HeadChr);
                            BelteVio.StatusLog.addToStatusLog("YModemRecieve() NAK sent; bytes left in buffer: " + mCommPort.BytesToRead.ToString(), StatusLog.LogLevel.DEBUG);

                        }
                        else	{
                            // send ACK -> next block
                            HeadChr = YModemComm.ACK;
                            mCommPort.BaseStream.WriteByte(HeadChr);
                            Tries = 0;
                        }
                    }
                    catch(TimeoutException) {
                        // A header read waits up to 5 s (ReadTimeout). After a timeout no NAK is
                        // sent, and the next round simply reads again.
                        CommStatus |= YModemComm.YMTIMEOUT;
                        BelteVio.StatusLog.addToStatusLog("YModemRecieve() timed out; last block= " + LastBlockNum.ToString() + "; RxBlockNum= " + RxBlockNum.ToString() + "; Tries= " + Tries.ToString() + "; Status= " + CommStatus.ToString() + "; BytesToRead= " + mCommPort.BytesToRead.ToString(), StatusLog.LogLevel.ERROR);
                        waitForClearLine();
                    }
                    if(error || CommStatus != 0) {
                        BelteVio.StatusLog.addToStatusLog("YModemRecieve() failed; lastBlock= " + LastBlockNum.ToString() + ", currBlock= " + RxBlockNum.ToString() + ", Tries= " + Tries.ToString() + ", Status= " + CommStatus.ToString() + ", BytesToRead= " + mCommPort.BytesToRead.ToString(), StatusLog.LogLevel.ERROR);
                    }
                    else {
                        BelteVio.StatusLog.addToStatusLog("YModemRecieve() Recieved block : " + RxBlockNum.ToString() + ", size= " + blockSize.ToString() + ", time= " + WaitTimer.ElapsedMilliseconds.ToString() + " ms", StatusLog.LogLevel.DEBUG);
                    }
                    Application.DoEvents();
                } // loop until done or error
            }
            // An abort, or any status bit still set after the loop, yields null rather than
            // partial data.
            if(Abort || CommStatus != 0) {
                return null;
            }
            return buffer.ToArray();
        }

        #region Private Methods
        /// <summary>
        /// Waits up to 10 seconds for the receiver to send 'C'.  Returns true
        /// to indicate transfer can (re)start; return false to indicate no response.
        /// </summary>
        private bool WaitForC() {
            bool foundC = false;
            int timeoutMs = 10000;
            Stopwatch wait = new Stopwatch();
            mCommPort.ReadTimeout = 500;
            mCommPort.DiscardInBuffer();
            wait.Restart();
            // Waits up to 10 s, and the first 'C' in the pending input wins.
            while(wait.ElapsedMilliseconds < timeoutMs && !Abort && !foundC) {
                try {
                    while(mCommPort.BytesToRead > 0) {
                        if(mCommPort.ReadByte() == (byte)0x43) {		//'C' - gets first one
                            foundC = true;
                            break;
                        }
                    }
                }
                catch(TimeoutException) {
                }
                Application.DoEvents();
                // Input is kept between passes, so a 'C' arriving at any time is seen.
                mCommPort.DiscardOutBuffer();
                Thread.Sleep(10);
            }
            if(!foundC) {
                // YModemSend then returns false, because its result depends on CommStatus being 0.
                CommStatus = YMINITERR;
            }
            IsLinked = foundC;
            if(foundC) {
                BelteVio.StatusLog.addToStatusLog("YModem.WaitForC(): Found. ms: " + wait.ElapsedMilliseconds.ToString(), StatusLog.LogLevel.DEBUG);
                // Clears further 'C' bytes so they are not read as the reply to the first block.
                waitForClearLine();
            }
            else {
                BelteVio.StatusLog.addToStatusLog("YModem.WaitForC(): failed", StatusLog.LogLevel.DEBUG);
            }
            Thread.Sleep(100);
            Application.DoEvents();
            return foundC;
        }

        /// <summary>
        /// Ensures that the input channel is clear i.e. has no pending data
        /// must be called directly after sending an error code
        /// </summary>
        /// <returns>true if no data is pending</returns>
        private bool waitForClearLine() {
            int bytesDiscarded = 0;
            Stopwatch wait = new Stopwatch();
            wait.Start();
            // Keeps discarding until the line stays quiet. It stops after 2 s, or once 1029 or
            // more bytes have been dropped.
            while(mCommPort.BytesToRead != 0 && bytesDiscarded < (YMRETRIES*8+5)) {
                if(wait.ElapsedMilliseconds >= 2000)
                    break;
                bytesDiscarded += mCommPort.BytesToRead;
                mCommPort.DiscardInBuffer();
                // The pause lets trailing bytes of a block arrive before the next check.
                Thread.Sleep(250);
                Application.DoEvents();
            }
            return mCommPort.BytesToRead == 0;
        }

        /*--------- CRC16 -------------------------------------
         * Performs a cyclic redundancy check on a data buffer.
         * returns the computed CRC value (16 bits)
         *
         * Uses the CRC operator : x^16 + x^12 + x^5 + x^0
         * Bytes past the end of the data count as 0.
         * ----------------------------------------------*/
        private ushort CalcCRC(byte[] data, int start, int numBytes) {
            // 1st byte starts data block
            short crc_poly = 0x1021;
            // This is CRC-16 with polynomial 0x1021, seed 0, most significant bit first. Sender
            // and receiver both use it, so they always agree. Example: the single byte 0x01 gives
            // 0x1021.
            int data_byte;
            int val = 0; // "Seed" value
            short lft;
            int hibit= 0x8000;
            int mask = 0xffff;
            int end = start + numBytes;

            for(int i = start; i < end; i++) {
                // get char from data, if length is wrong we get zilch
                data_byte = (i < data.Length ? data[i] : (byte)0);
                val ^= 256 * data_byte;	// kind of shift left 8
                for(lft = 1; lft <= 8; lft++) {
                    if((val & hibit) != 0) val = (2 * val) ^ crc_poly;
                    else              val *= 2;
                    // Keeps val to 16 bits after each shift.
                    val &= mask;
                }
            }
            return (ushort)val;
        }

        #endregion //private methods

    }
}
