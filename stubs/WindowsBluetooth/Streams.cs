// Stand-in: not Windows' buffer types (see StandInRadio.cs); a buffer holds a byte array.
namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
    }

    internal class StandInBuffer : IBuffer
    {
        public byte[] Data;

        public StandInBuffer(byte[] mData)
        {
            Data = mData;
        }
    }

    public class DataWriter
    {
        private System.IO.MemoryStream m_Stream = new System.IO.MemoryStream();

        public void WriteBytes(byte[] value)
        {
            m_Stream.Write(value, 0, value.Length);
        }

        public IBuffer DetachBuffer()
        {
            IBuffer Buffer = new StandInBuffer(m_Stream.ToArray());
            m_Stream = new System.IO.MemoryStream();
            return Buffer;
        }
    }

    public class DataReader
    {
        private byte[] m_Data;
        private int m_Position = 0;

        private DataReader(byte[] mData)
        {
            m_Data = mData;
        }

        public static DataReader FromBuffer(IBuffer buffer)
        {
            // Any IBuffer other than this stub's StandInBuffer fails this cast, while Windows'
            // DataReader.FromBuffer accepts any IBuffer.
            return new DataReader(((StandInBuffer)buffer).Data);
        }

        public uint UnconsumedBufferLength { get { return (uint)(m_Data.Length - m_Position); } }

        public void ReadBytes(byte[] value)
        {
            System.Array.Copy(m_Data, m_Position, value, 0, value.Length);
            m_Position += value.Length;
        }
    }
}
