namespace FTRestore.Entities
{
    /// <summary>Byte storage read by position and appended at the end.</summary>
    internal abstract class AbstractDataProvider
    {
        public abstract byte ReadByte(int position);

        public abstract byte[] ReadBytes(int position, int count);

        public abstract int GetLength();

        protected abstract void AppendBytes(byte[] bytes);

        protected abstract void AppendBytes(byte[] bytes, int offset, int count);

        protected abstract void ClearBytes();
    }
}
