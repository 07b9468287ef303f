// Stand-in for ProudNet (Nettention.Proud): Message, the byte buffer an RMI is marshaled into, written at its end and read from ReadOffset.
using System;
using System.Text;

namespace Nettention.Proud
{
    public class Message
    {
        private byte[] m_buffer;
        private int m_length;
        private int m_readOffset;

        public bool SimplePacketMode;

        public Message()
        {
            m_buffer = new byte[64];
        }

        internal Message(Message source)
        {
            m_buffer = new byte[Math.Max(source.m_length, 1)];
            Buffer.BlockCopy(source.m_buffer, 0, m_buffer, 0, source.m_length);
            m_length = source.m_length;
            SimplePacketMode = source.SimplePacketMode;
        }

        public int Length
        {
            get { return m_length; }
        }

        public int ReadOffset
        {
            get { return m_readOffset; }
            set
            {
                if (value < 0 || value > m_length)
                    throw new ArgumentOutOfRangeException("value", "ReadOffset must lie within the message.");
                m_readOffset = value;
            }
        }

        private void Reserve(int count)
        {
            if (m_length + count <= m_buffer.Length)
                return;
            int size = m_buffer.Length * 2;
            while (size < m_length + count)
                size *= 2;
            Array.Resize(ref m_buffer, size);
        }

        private void WriteBits(ulong bits, int size)
        {
            Reserve(size);
            for (int i = 0; i < size; ++i)
                m_buffer[m_length++] = (byte)(bits >> (8 * i));
        }

        private bool ReadBits(int size, out ulong bits)
        {
            bits = 0;
            if (m_length - m_readOffset < size)
                return false;
            for (int i = 0; i < size; ++i)
                bits |= (ulong)m_buffer[m_readOffset + i] << (8 * i);
            m_readOffset += size;
            return true;
        }

        public void Write(bool value)
        {
            WriteBits(value ? 1UL : 0UL, 1);
        }

        public bool Read(out bool value)
        {
            ulong bits;
            bool ok = ReadBits(1, out bits);
            value = bits != 0;
            return ok;
        }

        public void Write(int value)
        {
            WriteBits((uint)value, 4);
        }

        public bool Read(out int value)
        {
            ulong bits;
            bool ok = ReadBits(4, out bits);
            value = (int)(uint)bits;
            return ok;
        }

        public void Write(ulong value)
        {
            WriteBits(value, 8);
        }

        public bool Read(out ulong value)
        {
            return ReadBits(8, out value);
        }

        public void Write(float value)
        {
            WriteBits((uint)BitConverter.SingleToInt32Bits(value), 4);
        }

        public bool Read(out float value)
        {
            ulong bits;
            bool ok = ReadBits(4, out bits);
            value = BitConverter.Int32BitsToSingle((int)(uint)bits);
            return ok;
        }

        public void Write(RmiID value)
        {
            Write((int)value);
        }

        public bool Read(out RmiID value)
        {
            int id;
            bool ok = Read(out id);
            value = (RmiID)id;
            return ok;
        }

        /// <summary>
        /// A string is its UTF-8 byte count as a scalar, then the bytes; null goes as the empty
        /// string.
        /// </summary>
        public void Write(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            WriteScalar(bytes.Length);
            Write(bytes, bytes.Length);
        }

        public bool Read(out string value)
        {
            value = null;
            int start = m_readOffset;
            int count = 0;
            if (!ReadScalar(ref count) || count < 0 || m_length - m_readOffset < count)
            {
                m_readOffset = start;
                return false;
            }
            value = Encoding.UTF8.GetString(m_buffer, m_readOffset, count);
            m_readOffset += count;
            return true;
        }

        /// <summary>
        /// Raw bytes with no length of their own; the caller writes the count beside them.
        /// </summary>
        public void Write(byte[] data, int count)
        {
            Reserve(count);
            Buffer.BlockCopy(data, 0, m_buffer, m_length, count);
            m_length += count;
        }

        public bool Read(out byte[] data, int count)
        {
            data = null;
            if (count < 0 || m_length - m_readOffset < count)
                return false;
            data = new byte[count];
            Buffer.BlockCopy(m_buffer, m_readOffset, data, 0, count);
            m_readOffset += count;
            return true;
        }

        /// <summary>
        /// A compact count: zigzag-coded, seven bits a byte, the high bit marking that more follow.
        /// </summary>
        public void WriteScalar(int value)
        {
            uint bits = (uint)((value << 1) ^ (value >> 31));
            while (bits >= 0x80)
            {
                WriteBits((bits & 0x7F) | 0x80, 1);
                bits >>= 7;
            }
            WriteBits(bits, 1);
        }

        public bool ReadScalar(ref int value)
        {
            int start = m_readOffset;
            uint bits = 0;
            for (int shift = 0; shift < 35; shift += 7)
            {
                ulong b;
                if (!ReadBits(1, out b))
                    break;
                bits |= (uint)(b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                {
                    value = (int)(bits >> 1) ^ -(int)(bits & 1);
                    return true;
                }
            }
            m_readOffset = start;
            return false;
        }
    }
}
