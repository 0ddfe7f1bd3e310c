/*
 * Holds a growing run of bytes in one array, appending at the end and removing from the front.
 * Each Enqueue resizes the array and each Dequeue copies the remainder into a new one, so both
 * cost time in proportion to the bytes held. A capacity set through Create bounds the total; the
 * default of zero means no bound.
 */
using System;

namespace ArtOfTest.WebAii.HttpProxy
{
    class ByteQueue
    {
        /// <summary>
        /// Holds exactly the queued bytes, front first; its Length is the count held.
        /// </summary>
        byte[] _backingStore;
        /// <summary>
        /// Zero or less disables the limit, since Enqueue checks only a positive capacity.
        /// </summary>
        int _capacity;

        #region CTORs

        public ByteQueue()
        {
            _backingStore = new byte[0];
        }

        /// <summary>
        /// A queue that holds at most capacity bytes; Enqueue past that throws.
        /// </summary>
        public static ByteQueue Create(int capacity)
        {
            ByteQueue queue = new ByteQueue();
            queue._capacity = capacity;
            return queue;
        }

        #endregion

        #region public void Enqueue(byte[] buffer)

        public void Enqueue( byte[] buffer )
        {
            Enqueue(buffer, 0, buffer.Length);
        }
        #endregion

        #region public void Enqueue(byte[] buffer, int count)

        public void Enqueue(byte[] buffer, int count)
        {
            Enqueue(buffer, 0, count);
        }
        #endregion

        #region public void Enqueue(byte[] buffer, int offset, int count)

        /// <summary>
        /// Example: with capacity 10 and 8 bytes held, enqueuing 3 gives 11 &gt; 10, so this throws
        /// and the queue is unchanged. The other overloads route here; the one-argument form reads
        /// buffer.Length, so a null buffer throws.
        /// </summary>
        public void Enqueue( byte[] buffer, int offset, int count)
        {
            int curr = _backingStore.Length;
            if (_capacity > 0 && curr + count > _capacity)
            {
                throw new InvalidOperationException("Queue capacity of " + _capacity + " bytes exceeded");
            }
            Array.Resize<byte>( ref _backingStore, _backingStore.Length + count );
            Array.Copy( buffer, offset, _backingStore, curr, count );
        }
        #endregion

        #region public byte[] Dequeue(int count)

        /// <summary>
        /// Returns the first count bytes in order and keeps the rest; Dequeue(0) returns an empty
        /// array and changes nothing.
        /// </summary>
        public byte[] Dequeue( int count )
        {
            if( count > _backingStore.Length )
            {
                throw new IndexOutOfRangeException("Request for more bytes than are present in queue");
            }

            byte[] result = new byte[count];
            // Get the specified count from the backing store
            Array.Copy( _backingStore, result, count );

            // Shrink the backing store
            int size = _backingStore.Length;
            byte[] store = new byte[size - count];
            Array.Copy( _backingStore, count, store, 0, size - count );
            _backingStore = store;

            return result;
        }

        #endregion

        #region public byte[] Peek();
        /// <summary>
        /// Returns a copy of all held bytes; changing the copy does not affect the queue.
        /// </summary>
        public byte[] Peek()
        {
            return (byte[]) _backingStore.Clone();
        }
        #endregion
    }
}
