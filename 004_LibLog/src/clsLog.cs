/*
 * Appends timestamped lines or raw bytes to a log file whose name is rebuilt from the clock on
 * every write, and this is how the files rotate. Each write calls GetFileName; when the name
 * differs from the one last opened, the current writer is closed and a new one is opened in append
 * mode. Non-root logs go under a month folder and then a day folder, while a root log goes
 * straight into the base path with one file per month. Every write is flushed at once, and
 * exceptions are rethrown to the caller, since Log does not catch them.
 */
using System;

using System.IO;

namespace LibLog
{
    public class clsLog
    {
        private string m_FilePath;

        private string m_FilePath_Folder;

        private string m_FileName;
        public bool RootLog { get; set; }

        private string m_FileNameBody;

        private string m_Ext;

        private string m_FileName_Last = "";

        private eFileMode m_FileMode;

        private StreamWriter m_StreamWriter;

        /// <summary>
        /// Only stores the settings; no folder or file is touched until the first write.
        /// </summary>
        public clsLog(string FilePath, string FileNameBody, eFileMode mFileMode,string Ext)
        {
            RootLog = false;
            try
            {
                this.m_FilePath = FilePath;
                this.m_FileNameBody = FileNameBody;
                m_FileMode = mFileMode;
                this.m_Ext = Ext;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Takes effect on the next write, because the name is rebuilt then and a changed name
        /// reopens the file.
        /// </summary>
        public void SetFileMode(eFileMode mFileMode)
        {
            m_FileMode = mFileMode;
        }

        public void GetFileName()
        {
            // One clock reading, so the folders and the name agree across a boundary.
            DateTime Now = DateTime.Now;

            try
            {
                // Root logs ignore the file mode: the name carries only year and month, so body
                // Info gives Info_yyyy_MM.log in the base folder.
                if (RootLog)
                {
                    m_FilePath_Folder = m_FilePath;
                    m_FileName = Path.Combine(m_FilePath_Folder, m_FileNameBody + Now.ToString("_yyyy_MM.") + m_Ext);
                }
                else {
                    // Both folder levels are checked and created on each call, so the first write
                    // after midnight creates the new day folder.
                    m_FilePath_Folder = Path.Combine(m_FilePath, Now.ToString("yyyy_MM"));
                    if (!Directory.Exists(m_FilePath_Folder))
                    {
                        Directory.CreateDirectory(m_FilePath_Folder);
                    }

                    m_FilePath_Folder = Path.Combine(m_FilePath_Folder, Now.ToString("MMdd"));
                    if (!Directory.Exists(m_FilePath_Folder))
                    {
                        Directory.CreateDirectory(m_FilePath_Folder);
                    }


                    if (m_FileMode == eFileMode.ByDay)
                    {
                        m_FileName = Path.Combine(m_FilePath_Folder, m_FileNameBody + Now.ToString("_yyyy_MMdd.") + m_Ext);
                    }
                    else if (m_FileMode == eFileMode.ByHour)
                    {
                        // At hour 14 a Txn log writes to Txn_yyyy_MMdd_14.log, so each hour starts
                        // a new file.
                        m_FileName = Path.Combine(m_FilePath_Folder, m_FileNameBody + Now.ToString("_yyyy_MMdd_HH.") + m_Ext);
                    }
                    else
                    {
                        // ByName keeps one fixed name, but since the file sits inside the day
                        // folder a new file still starts each day.
                        m_FileName = Path.Combine(m_FilePath_Folder, m_FileNameBody + "." + m_Ext);
                    }
                }
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Each call reads DateTime.Now twice; a write at a day or hour boundary can get a file name
        /// and a line timestamp from different sides of it.
        /// </summary>
        public void Write(string Data)
        {
            try
            {
                GetFileName();

                // The writer stays open between calls and is replaced only when the computed name
                // changes or after Close.
                if (m_StreamWriter == null || m_FileName_Last != m_FileName)
                {
                    this.Close();
                    // Append mode keeps earlier lines when the same file is reopened, for example
                    // after Close.
                    m_StreamWriter = new StreamWriter(m_FileName, true);
                    m_FileName_Last = m_FileName;
                }

                m_StreamWriter.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + Data);
                // Flushing on every line puts each entry in the file at once, at the cost of one
                // flush per call.
                m_StreamWriter.Flush();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public void WriteDate(string Data)
        {
            try
            {
                GetFileName();

                if (m_StreamWriter == null || m_FileName_Last != m_FileName)
                {
                    this.Close();
                    m_StreamWriter = new StreamWriter(m_FileName, true);
                    m_FileName_Last = m_FileName;
                }

                // Full date prefix, used for root logs, whose monthly file name does not identify
                // the day.
                m_StreamWriter.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + Data);
                m_StreamWriter.Flush();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void WriteByte(byte[] Data)
        {
            try
            {
                GetFileName();

                if (m_StreamWriter == null || m_FileName_Last != m_FileName)
                {
                    Close();
                    m_StreamWriter = new StreamWriter(m_FileName, true);
                    m_FileName_Last = m_FileName;
                }

                // Writing to the base stream skips the writer's buffer; the order still holds only
                // because every earlier write was already flushed. A null array throws here.
                m_StreamWriter.BaseStream.Write(Data, 0, Data.Length);
                m_StreamWriter.Flush();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Close()
        {
            try
            {
                // Returns quietly when nothing is open; clearing the field afterwards makes the
                // next write reopen the file.
                if (m_StreamWriter == null)
                {
                    return;
                }

                m_StreamWriter.Close();
                m_StreamWriter = null;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


    }
}
