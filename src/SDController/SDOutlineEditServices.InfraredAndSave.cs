/*
 * Sends the outline selected in the list to a nearby infrared device over OBEX, and saves the
 * outline being edited while keeping the outline table in step. SendViaIr drives the send: it
 * probes for IrDA support and finds a device, opens an OBEX connection with OBEXConnect, and reads
 * the .tmo file into memory. It then hands the file to PutInParts, which cuts it into OBEXRequest
 * packets, and OBEXCloseStream closes the client. The IrDA fields are shared state that SendViaIr
 * fills in, so the OBEX methods only work after it has opened netstrm. OnSaveDocument and
 * IsFileNameChanging decide whether a save names, replaces or renames the file.
 */
#region NameSpaces
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Net.Sockets;
using System.Text;

using TelvaRo;
using CyvoFen;
using SELVORIO;
#endregion

namespace SDController
{
    /// <summary>
    /// Edit Service for edit form.
    /// </summary>
    public partial class SDOutlineEditServices : SDService
    {
        #region Constructors

        //constructor
        public SDOutlineEditServices(SDMainController m_ObjController)
            : base(m_ObjController)
        {
            this.m_Controller = m_ObjController;
            this.m_Utility = m_ObjController.GetDataModel().GetUtilModel();
            this.Initialize();

            // These are static events on SDEditForm, so each service instance adds its own
            // handlers and stays reachable through them until they are removed.
            SDEditForm.SaveOutlineEvent += new SDEditForm.EditFormEventHandler(SDEditForm_SaveOutlineEvent);
            SDEditForm.PrintEvent += new SDEditForm.EditFormEventHandler(SDEditForm_PrintEvent);
            SDEditForm.BeamEvent += new SDEditForm.EditFormEventHandler(SDEditForm_BeamEvent);

            SDEditForm.GetCategoryListEvent += new SDEditForm.CategoryListEventHandler(SDEditForm_GetCategoryListEvent);
            


        }
        #endregion
        #region Delegate Event Handlers

        /// <summary>
        /// Returns false, after its own message box, when any step up to the OBEX connect fails.
        /// Once a PUT has been attempted it returns true even if the reply was a failure, so the
        /// result says whether a transfer was tried, not whether the file arrived.
        /// </summary>
        private bool SendViaIr()
        {
            Socket irSock;
            try
            {
                irSock =
                       new Socket(AddressFamily.Irda,
                           SocketType.Stream, ProtocolType.IP);
                // Creating the socket throws on a device without IrDA; it is only a probe.
                irSock.Close();
                irClient = new IrDAClient();

            }
            catch (Exception)
            {
                MessageBox.Show("Device Doesn't support IrDA beaming option.Use other beaming options to send file.", "Beam", MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }
            // DiscoverDevices(1) asks for at most one device, so irDevices[0] below is the only
            // candidate; an empty array ends the send with a message.
            irDevices = irClient.DiscoverDevices(1);
            int RetVal = 0;
            int liD;

            if (irDevices.Length == 0)
            {
                MessageBox.Show("No remote infrared devices found!", "Beam", MessageBoxButtons.OK,
                               MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }

            foreach (IrDADeviceInfo device in irDevices)
            {
                liD = BitConverter.ToInt32(device.DeviceID, 0);
                string.Concat(liD.ToString(), " ", device.DeviceName, " ", device.CharacterSet, " ", device.Hints);
            }
            try
            {
                // Connects to the OBEX service of the first device found.
                irEndP = new IrDAEndPoint(irDevices[0].DeviceID, "OBEX");
            }
            catch (Exception)
            {
                MessageBox.Show("Failed to connect to Remote Device", "Beam", MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
            // Connect and GetStream each get their own catch, so a failure at either stage returns
            // false before netstrm is used.
            try
            {
                irClient.Connect(irEndP);
            }
            catch (Exception)
            {
                MessageBox.Show("Failed to connect to Remote Device", "Beam", MessageBoxButtons.OK,
                               MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
            try
            {
                netstrm = irClient.GetStream();
            }
            catch (Exception)
            {
                MessageBox.Show("Failed to connect to Remote Device", "Beam", MessageBoxButtons.OK,
                               MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }

            if (OBEXConnect() == true)
            {

                // The name comes from the second column of the list form's focused row, without an
                // extension; .tmo is appended to build the source path.
                String sFileName = m_Controller.GetListForm().GetList().FocusedItem.SubItems[1].Text;
                String srcFileName = SDResources.IDS_WORKING_DIR + sFileName + ".tmo";
                // The whole file is read into memory, and the PUT sends it in parts.
                fileStream = new FileStream(srcFileName, FileMode.Open);
                // An empty type makes OBEXRequest leave out the Type header, and the part size in
                // PutInParts counts on that.
                String fType = "";
                int fileSize = (int)fileStream.Length;
                byte[] content = new byte[fileSize];
                fileStream.Read(content, 0, fileSize);
                fileStream.Close();
                // The name header carries the bare file name, without the working directory.
                RetVal = PutInParts(sFileName + ".tmo", content, (type, name, part) => OBEXRequest(type, name, fType, part));
            }
            else
            {
                MessageBox.Show("Failed to connect to Remote Device", "Beam", MessageBoxButtons.OK,
                               MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
            // The IrDA client is closed after the PUT whatever the reply was, and before the
            // result is shown.
            OBEXCloseStream();

            // Only 0xA0, the OBEX success code, is reported as sent. 0xC5, 0xC0 and every other
            // code get the same failure message, including the 0 that OBEXRequest returns for
            // replies it does not know.
            switch (RetVal)
            {
                case 0xA0:
                    MessageBox.Show("File Sent Successfully", "Beam", MessageBoxButtons.OK,
                      MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    break;
                case 0xC5:
                    MessageBox.Show("Failed to connect to Remote Device", "Beam", MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    break;
                case 0xC0:
                    MessageBox.Show("Failed to connect to Remote Device", "Beam", MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    break;
                default:
                    MessageBox.Show("Failed to connect to Remote Device", "Beam", MessageBoxButtons.OK,
                                   MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    break;
            }
            return true;

        }
        /// <summary>
        /// SendViaIr fills these fields, and OBEXConnect, OBEXRequest and OBEXCloseStream read
        /// them. They keep the last connection until the next send replaces them.
        /// </summary>
        IrDAClient irClient;
        IrDAEndPoint irEndP;
        IrDADeviceInfo[] irDevices;
        Stream fileStream;
        NetworkStream netstrm;

        /// <summary>
        /// Sends the 7-byte OBEX Connect request and returns true only for reply code 0xA0. The
        /// rest of that reply is read off the stream, so the next read starts at the following
        /// packet.
        /// </summary>
        private bool OBEXConnect()
        {
            byte[] packet = new byte[7];
            int response = 0;
            int responseleng = 0;

            // Opcode 0x80 (Connect) with total length 7, OBEX version 0x10, flags 0 and a maximum
            // packet size of 0x2000 bytes; PutInParts sizes its parts to this limit.
            packet[0] = 0x80;
            packet[1] = 0x00;
            packet[2] = 0x07;
            packet[3] = 0x10;
            packet[4] = 0x00;
            packet[5] = 0x20;
            packet[6] = 0x00;

            netstrm.Write(packet, 0, packet.Length);

            byte[] Recpacket = new byte[3];
            // The first three reply bytes are the response code and the two-byte length of the
            // whole reply. The rest is read only on success.
            response = netstrm.Read(Recpacket, 0, 3);

            if (Recpacket[0] == 0xA0)
            {
                responseleng = 255 * Recpacket[1] + Recpacket[2];
                byte[] ResponsePacket = new byte[(responseleng - 3)];
                response = netstrm.Read(ResponsePacket, 0, (responseleng - 3));
                byte version = ResponsePacket[0];
                byte connectFlags = ResponsePacket[1];
                byte packetLenByte1 = ResponsePacket[2];
                byte packetLenByte2 = ResponsePacket[3];
                return true;
            }
            else
            {
                return false;
            }
        }

        private void OBEXCloseStream()
        {
            irClient.Close();
        }

        /// <summary>
        /// Sends content as one PUT in parts that keep each packet within the 8 KB (0x2000) asked for
        /// in OBEXConnect: all but the last go without the final bit, each answered with 0x90
        /// (continue). Returns the last reply code; the list service sends through it too.
        /// </summary>
        internal static int PutInParts(string tName, byte[] content, Func<string, string, byte[], int> request)
        {
            // Leaves room for the 3-byte request prefix, the Name header and the 3-byte Body
            // header. For "notes.tmo" (9 characters) the name header is 3 + 18 + 2 = 23, so a part
            // is 8192 - 3 - 23 - 3 = 8163 bytes and a full packet is exactly 8192.
            int partLen = 0x2000 - 3 - (3 + tName.Length * 2 + 2) - 3;
            int sent = 0;
            int reply;
            do
            {
                // With parts of 8163, a 20000-byte file goes as 8163 and 8163 without the final
                // bit, then 3674 as the final PUT. An empty file still sends one final PUT with an
                // empty body, because the loop body runs once before the test.
                byte[] part = new byte[Math.Min(partLen, content.Length - sent)];
                Array.Copy(content, sent, part, 0, part.Length);
                sent += part.Length;
                reply = request(sent < content.Length ? "PUT-PART" : "PUT", tName, part);
            } while (reply == 0x90 && sent < content.Length);
            return reply;
        }

        /// <summary>
        /// Builds one OBEX request: opcode, 2-byte length, Name header (0x01), optional Type header
        /// (0x42) and Body header (0x49, or 0x48 in a part of a longer PUT).
        /// </summary>
        private int OBEXRequest(string tReqType, string tName, string tType, byte[] tFileContent)
        {
            byte reqType = 0x82;
            int i;
            int Count;
            int typeLen = 3;

            int hdrSize = 3;
            int ctypeLen;
            int ctypeLenLow = 3;
            int ctypeLenHigh = 0;

            // GET (0x83) and a final PUT (0x82) carry the final bit 0x80; an unknown request kind
            // is sent as a final PUT.
            if ((tReqType == "GET")) { reqType = 0x83; }
            if ((tReqType == "PUT")) { reqType = 0x82; }
            // A part of a longer PUT goes without the final bit, in a Body (0x48) header.
            if ((tReqType == "PUT-PART")) { reqType = 0x02; }

            hdrSize = 3;
            int nameLen = tName.Length;
            // The Name header is its 1-byte ID and 2-byte length, two bytes per UTF-16 character,
            // and a two-byte null terminator.
            int nameHdrLen = 3 + (nameLen * 2) + 2;
            int nameHdrLenHigh = (nameHdrLen & 0xFF00) / 0xFF;
            int nameHdrLenLow = nameHdrLen & 0xFF;
            hdrSize = hdrSize + nameHdrLen;

            // The Type header is added only for a non-empty type: 3 prefix bytes, one byte per
            // character and a null. For example, "text/x" gives 3 + 6 + 1 = 10.
            if (tType != "")
            {
                typeLen = tType.Length;
                ctypeLen = 3 + typeLen + 1;
                ctypeLenHigh = (ctypeLen & 0xFF00) / 0xFF;
                ctypeLenLow = ctypeLen & 0xFF;
                hdrSize = hdrSize + ctypeLen;
            }
            int contentLen = tFileContent.Length;
            // Each part that PutInParts sends goes into one body header; a packet over 65535 bytes cannot
            // be encoded in the 2-byte length.
            int contentHdrLen = 3 + contentLen;
            int contentHdrLenHigh = (contentHdrLen & 0xFF00) / 0xFF;
            int contentHdrLenLow = contentHdrLen & 0xFF;
            hdrSize = hdrSize + contentHdrLen;

            // The total is split into a high and a low byte; for 8192 these are 0x20 and 0x00.
            int hdrSizeHigh = (hdrSize & 0xFF00) / 0xFF;
            int hdrSizeLow = hdrSize & 0xFF;

            // The packet has exactly hdrSize bytes. filePosition always points at the last byte
            // written, and each header starts at filePosition + 1, so after the body filePosition
            // + 1 equals hdrSize.
            byte[] packet = new byte[hdrSize];

            packet[0] = reqType;
            packet[1] = Convert.ToByte(hdrSizeHigh);
            packet[2] = Convert.ToByte(hdrSizeLow);

            int filePosition = 2;
            packet[filePosition + 1] = 0x01;
            packet[filePosition + 2] = Convert.ToByte(nameHdrLenHigh);
            packet[filePosition + 3] = Convert.ToByte(nameHdrLenLow);
            byte[] nameBytes = System.Text.Encoding.BigEndianUnicode.GetBytes(tName);
            nameBytes.CopyTo(packet, (filePosition + 4));

            filePosition = filePosition + 3 + (nameLen * 2);
            packet[filePosition + 1] = 0x00;
            packet[filePosition + 2] = 0x00;
            filePosition = filePosition + 2;

            if (tType != "")
            {
                packet[filePosition + 1] = 0x42;
                packet[filePosition + 2] = Convert.ToByte(ctypeLenHigh);
                packet[filePosition + 3] = Convert.ToByte(ctypeLenLow);
                for (i = 0; i <= (typeLen - 1); i++)
                {
                    // Each type character becomes one byte through Convert.ToByte, so a character
                    // above 255 throws an OverflowException.
                    char typeChar = Convert.ToChar(tType.Substring(i, 1));
                    packet[filePosition + 4 + i] = Convert.ToByte(typeChar);
                }
                packet[filePosition + 3 + typeLen + 1] = 0x00;
                filePosition = filePosition + 3 + typeLen + 1;
            }

            packet[filePosition + 1] = (byte)(reqType == 0x02 ? 0x48 : 0x49);
            packet[filePosition + 2] = Convert.ToByte(contentHdrLenHigh);
            packet[filePosition + 3] = Convert.ToByte(contentHdrLenLow);
            for (i = 0; i <= (contentLen - 1); i++)
            {
                packet[filePosition + 4 + i] = tFileContent[i];
            }
            filePosition = filePosition + 3 + contentLen;


            // The whole packet is written at once, then exactly three reply bytes are read: the
            // code and the reply length.
            netstrm.Write(packet, 0, packet.Length);

            int availableBefore = netstrm.DataAvailable ? 1 : 0;
            byte[] recvPacket = new byte[3];
            Count = netstrm.Read(recvPacket, 0, 3);
            int availableAfter = netstrm.DataAvailable ? 1 : 0;

            // For success (0xA0) and continue (0x90), the rest of the reply (its length minus the
            // three bytes already read) is drained, so the next request's reply is read from its
            // start. A bare 3-byte reply leaves nothing to read.
            if (recvPacket[0] == 0xA0 || recvPacket[0] == 0x90)
            {
                int resLen = (recvPacket[1] * 256) + (recvPacket[2] - 3);
                byte[] resPacket = new byte[resLen];
                if (resLen > 0)
                {
                    Count = netstrm.Read(resPacket, 0, resLen);
                    string tempStr = Convert.ToString(resPacket);
                }

                return recvPacket[0];
            }

            // 0xC5 and 0xC0 are passed back as they are, and every other code becomes 0;
            // PutInParts stops on any of them.
            if (recvPacket[0] == 0xC5)
            {
                return 0xC5;
            }

            if (recvPacket[0] == 0xC0)
            {
                return 0xC0;
            }

            return 0;
        }
        #endregion
        #region Operations

        /// <summary>
        /// Saves under sFileName in the working directory. sFileName must be at least four
        /// characters, since its last four are taken as the extension, such as ".tmo". It compares
        /// the outline's stored title with m_OutlineTitle and checks isNew() to choose between a
        /// plain save, a save that asks before replacing, and a rename of an existing outline. It
        /// returns false when the user declines or the save fails.
        /// </summary>
        private bool OnSaveDocument(String sFileName)
        {
            String fullPath = SDResources.IDS_WORKING_DIR + sFileName;
            String originalPath = "";

            String cur_title;
            // Read before the title is overwritten below, so cur_title still holds the title the
            // outline had before this save.
            GetOutlineMan().GetOutlineTitle(out cur_title);

            //Always set the outline title!!!
            GetOutlineMan().SetOutlineTitle(GetOutlineTitle());
            //Always set the category!!
            String category;
            // A blank category is stored as "Unfiled".
            GetOutlineMan().getDbPtr().GetCategoryName(out category);
            if (category == "")
                GetOutlineMan().getDbPtr().SetCategoryName("Unfiled");

            // A new outline, renamed or not, only needs a check that its file does not already
            // exist; both new-outline branches then fall through to the plain save at the end.
            if (cur_title != m_OutlineTitle && GetOutlineMan().isNew())
            {
                String checkPath;
                checkPath = SDResources.IDS_WORKING_DIR + sFileName;
                if (File.Exists(checkPath))
                {
                    // The wait cursor is cleared while the question is shown and restored once the
                    // user agrees.
                    Cursor.Current = Cursors.Default;
                    if (MessageBox.Show("Outline already exists, do you want to replace?", "Outline Alert", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        return false;
                    }
                }
                Cursor.Current = Cursors.WaitCursor;
                GetOutlineMan().setNewFlag(true);
            }
            else if (cur_title == m_OutlineTitle && GetOutlineMan().isNew())
            {
                String checkPath = SDResources.IDS_WORKING_DIR + sFileName;
                if (File.Exists(checkPath))
                {
                    Cursor.Current = Cursors.Default;
                    if (MessageBox.Show("Outline already exists, do you want to replace?", "Outline Alert", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        return false;
                    }
                }
                Cursor.Current = Cursors.WaitCursor;
                GetOutlineMan().setNewFlag(true);
            }
            else if (cur_title != m_OutlineTitle && !GetOutlineMan().isNew())
            {
                // Renames an existing outline by saving to originalPath and then moving it to
                // fullPath. If the target exists and the user agrees to replace it, originalPath
                // is built from m_OutlineTitle. Otherwise it is the old title's file: cur_title
                // "Trip" with sFileName "Travel.tmo" saves Trip.tmo and moves it to Travel.tmo.
                String sstrExtn = "";
                String path = SDResources.IDS_WORKING_DIR + sFileName;

                if (File.Exists(path))
                {
                    Cursor.Current = Cursors.Default;
                    if (MessageBox.Show("Outline already exists, do you want to replace?", "Outline Alert", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        return false;
                    }
                    else
                    {
                        sstrExtn = sFileName.Substring((sFileName.Length - 4), 4);
                        originalPath = SDResources.IDS_WORKING_DIR + m_OutlineTitle + sstrExtn;
                    }
                }
                else
                {
                    sstrExtn = sFileName.Substring((sFileName.Length - 4), 4);
                    originalPath = SDResources.IDS_WORKING_DIR + cur_title + sstrExtn;
                }
                Cursor.Current = Cursors.WaitCursor;
                if (GetOutlineMan().saveFile(originalPath))
                {
                    GetOutlineMan().setNewFlag(false);
                    // Nothing is moved when the save already went to fullPath.
                    if (originalPath != "" && originalPath != fullPath)
                    {
                        File.Move(originalPath, fullPath);
                    }

                    // Only .tmo outlines have rows in the outline table. Here the rename is a
                    // delete of the old title's row plus an add of a row under the new title.
                    if (sstrExtn == ".tmo")
                    {
                        SDRecord pRecord = new SDRecord();
                        pRecord.Name = m_OutlineTitle;
                        pRecord.Category = GetOutlineMan().getCategoryName();
                        pRecord.IsPrivate = GetOutlineMan().GetPrivate();
                        // Both dates come from the saved file, as the fourth string of the
                        // standard formats for the current culture.
                        pRecord.CreationDate = (File.GetCreationTime(fullPath).GetDateTimeFormats())[3];
                        pRecord.ModificationDate = File.GetLastWriteTime(fullPath).GetDateTimeFormats()[3];
                        m_Controller.GetDataSet().GetSDOutlineDT().DeleteRecord(cur_title);
                        m_Controller.GetDataSet().GetSDOutlineDT().AddRecord(pRecord);
                    }
                    return true;
                }
                else
                {
                    MessageBox.Show("Could not save Outline.", "Outline Alert", MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                                    MessageBoxDefaultButton.Button1);
                    Cursor.Current = Cursors.Default;
                    return false;
                }
            }

            if (GetOutlineMan().saveFile(fullPath))
            {
                if (sFileName.Substring((sFileName.Length - 4), 4) == ".tmo")
                {
                    SDRecord pRecord = new SDRecord();
                    pRecord.Name = m_OutlineTitle;
                    pRecord.Category = GetOutlineMan().getCategoryName();
                    pRecord.IsPrivate = GetOutlineMan().GetPrivate();
                    pRecord.CreationDate = (File.GetCreationTime(fullPath).GetDateTimeFormats())[3];
                    pRecord.ModificationDate = File.GetLastWriteTime(fullPath).GetDateTimeFormats()[3];
                    // A new outline gets a new row and an existing one has its row updated. The
                    // new flag is cleared only after this choice.
                    if (GetOutlineMan().isNew())
                        m_Controller.GetDataSet().GetSDOutlineDT().AddRecord(pRecord);
                    else
                        m_Controller.GetDataSet().GetSDOutlineDT().UpdateRecord(pRecord);
                }
                GetOutlineMan().setNewFlag(false);
                return true;
            }
            MessageBox.Show("Could not save Outline.", "Outline Alert", MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
               MessageBoxDefaultButton.Button1);
            Cursor.Current = Cursors.Default;
            return false;
        }

        /// <summary>
        /// Reports whether saving would give the outline a new file name. Every new outline gives
        /// true and an existing synchronized one gives false. For an existing unsynchronized one it
        /// is true only when the stored title differs from GetOutlineTitle(), so one still titled
        /// "Trip" gives false.
        /// </summary>
        private bool IsFileNameChanging()
        {
            String sFileName = GetOutlineTitle();
            bool bFileNameChanging = GetOutlineMan().isNew() ||
                                   !GetOutlineMan().GetSynchronized();
            if (bFileNameChanging)
            {
                String cur_fname;
                GetOutlineMan().GetOutlineTitle(out cur_fname);
                if (!GetOutlineMan().isNew() &&
                     cur_fname.CompareTo(sFileName) == 0)
                    bFileNameChanging = false;
            }
            return bFileNameChanging;
        }

        /// <summary>
        /// Fetches OutlineMan from model
        /// </summary>
        /// <returns>Outline manager object</returns>
        private SDOutlineMan GetOutlineMan()
        {
            // Looked up through the controller on each call rather than cached.
            return (m_Controller.GetDataModel().GetOutlineModel().GetOutlineMan());
        }
        #endregion
        #region Private Variables
        private SDBluetoothListForm m_SDBluetoothEditForm;

        #endregion

    }
}
