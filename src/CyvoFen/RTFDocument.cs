/*
 * Writes an RTF file in steps that share the rtfFile stream. OpenRTF opens the stream,
 * WriteRTFFrame writes the header and the document and section defaults, WriteOutlineItem appends
 * one heading paragraph per call, and CloseRTF writes the closing group and closes the file. The
 * calls must come in that order, because each later step writes to the stream that OpenRTF opened.
 * OpenRTF and WriteRTFFrame report failure as -1, WriteOutlineItem discards its exceptions, and
 * CloseRTF has no try block.
 */
using System;
using System.Text;
using System.IO;

namespace CyvoFen
{
    class RTFDocument
    {
        /// <summary>
        /// Null until OpenRTF succeeds; every write method and CloseRTF use this one stream.
        /// </summary>
        private FileStream rtfFile;
        public RTFDocument()
        {
            
        }
        /// <summary>
        /// Returns 0 on success and -1 when File.Open throws; the exception message goes only into
        /// a local and is lost. Mode and AccessType pass straight to File.Open, so FileMode.Create
        /// with FileAccess.Write replaces an existing file.
        /// </summary>
        public int OpenRTF(string filename , FileMode Mode , FileAccess AccessType)
        {
            int ret = 0;
            try
            {
                //Open File 
                rtfFile = File.Open(filename, Mode, AccessType);
                if (rtfFile == null)
                {
                    ret = -1;
                }
            }
            catch (Exception exp)
            {
                string error = exp.Message;
                ret = -1;
            } return ret;
        }
        /// <summary>
        /// Returns -1 when no stream is open or when either part fails. Both parts are attempted
        /// even after the header fails, so a -1 does not say which part went wrong.
        /// </summary>
        public int WriteRTFFrame()
        {
            int ret = 0;
            if (rtfFile != null)
            {
                //Write RTF Header
                if (!WriteHeader())
                {
                    ret = -1;
                }
                //Write document format
                if (!WriteDocumentFormat())
                {
                    ret = -1;
                }
            }
            else
            {
                ret = -1;
            }
            return ret;
        }
        /// <summary>
        /// The first group ends the last paragraph, and the final brace closes the outer group that
        /// WriteHeader opened with {\rtf1. This method needs a successful OpenRTF, because it
        /// writes to rtfFile without a check.
        /// </summary>
        public void CloseRTF()
        {
            //Write the ending format
            string data = "{\\insrsid1966726\\charrsid1966726\\par }}";
            Byte[] info = Encoding.ASCII.GetBytes(data);
            rtfFile.Write(info, 0, info.Length);
            //Close the file
            rtfFile.Close(); 
        }
        private bool WriteHeader()
        {
            try
            {
                string header = @"{\rtf1\ansi\ansicpg1252\uc1\deff0\stshfdbch0\stshfloch0\stshfhich0\stshfbi0\deflang1033\deflangfe1033";
                header += "\n";
                Byte[] info = Encoding.ASCII.GetBytes(header);
                rtfFile.Write(info,0,info.Length);
                return true;
            }
            catch (Exception exp)
            {
                string error = exp.Message;
                return false;
            }
        }
        /// <summary>
        /// Writes fixed document and section defaults. The text is plain ASCII, so Encoding.ASCII
        /// writes it unchanged.
        /// </summary>
        private bool WriteDocumentFormat()
        {
            try
            {
                string documentFormat = "";                
                documentFormat = "\\widowctrl\\ftnbj\\aenddoc\\noxlattoyen\\expshrtn\\noultrlspc\\dntblnsbdb\\nospaceforul\\formshade\\horzdoc\\dgmargin\\dghspace180\\dgvspace180\\dghorigin1800\\dgvorigin1440\\dghshow1\\dgvshow1\n\\jexpand\\viewkind2\\viewscale100\\pgbrdrhead\\pgbrdrfoot\\splytwnine\\ftnlytwnine\\htmautsp\\nolnhtadjtbl\\useltbaln\\alntblind\\lytcalctblwd\\lyttblrtgr\\lnbrkrule\\nobrkwrptbl\\snaptogridincell\\allowfieldendsel\\wrppunct\n";
                documentFormat += "\\asianbrkrule\\rsidroot1966726\\newtblstyruls\\nogrowautofit \\fet0\\sectd \\linex0\\endnhere\\sectlinegrid360\\sectdefaultcl\\sftnbj\n";
                Byte[] info = Encoding.ASCII.GetBytes(documentFormat);
                rtfFile.Write(info,0,info.Length);
                return true;
            }
            catch (Exception exp)
            {
                string error = exp.Message;
                return false;
            }
        }
        /// <summary>
        /// Builds one heading paragraph with style \s(level+1) and \outlinelevel(level), so level 0
        /// gives \s1 and \outlinelevel0. \b\f1\fs24 makes it bold, in font 1, at 24 half-points,
        /// which is 12 pt. Write errors are caught and dropped, so the caller cannot tell whether
        /// the paragraph was written.
        /// </summary>
        public void WriteOutlineItem(string text,int level)
        {
            try
            {
                string paragraph="";
                paragraph = "\\pard\\plain ";
	            paragraph += @"\s" + (level + 1) + @"\ql ";
	            paragraph += "\\li0\\ri0\\sb240\\sa60\\keepn\\widctlpar\\aspalpha\\aspnum\\faauto";
	            paragraph += @"\outlinelevel" + level;
	            paragraph += @"\adjustright\rin0\lin0\itap0\pararsid1966726 ";

	            paragraph += @"\b\f1\fs24\lang1033\langfe1033\cgrid";


                paragraph += "\\langnp1033\\langfenp1033";
	            // Backslashes and braces are escaped, and characters past ASCII are written as \uN
	            // with '?' as the reader's fallback (\uc1), so the ASCII encoding loses none.
	            StringBuilder escaped = new StringBuilder();
	            foreach (char c in text)
	                escaped.Append(c == '\\' || c == '{' || c == '}' ? "\\" + c : c > 127 ? "\\u" + (short)c + "?" : c.ToString());
	            text = escaped.ToString();
	            // The text sits in its own group and ends with \par, so each item closes its
	            // paragraph before the next item begins.
	            paragraph += "{\\insrsid1966726 " + text + @"\par }";
	            paragraph += '\n';
                Byte[] info = Encoding.ASCII.GetBytes(paragraph);
                rtfFile.Write(info, 0,info.Length);
            }
            catch (Exception exp)
            {
                string error = exp.Message;  
            }
        }
        public void ReadOutlineItem(string text , int level)
        {
            
        }
        

    }
}
