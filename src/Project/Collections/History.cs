namespace Project.Collections
{
	/// <summary>
	/// История для хранения и переключения 
	/// </summary>
	public class History<T> : IHistory<T>
	{
		/// <summary>
		/// Ring buffer. _headerPointer is the oldest entry and _pointer the next free slot, and
		/// equal pointers mean empty. With size 5, at most 4 items are kept.
		/// </summary>
		private T[] _items;
		private int _headerPointer;
		private int _pointer;
		private int _size;
		private T _defaultItem;

		public History(int size, T defaultItem)
		{
			_defaultItem = defaultItem;
			_size = size;
			_pointer = 0;
			_headerPointer = 0;
			_items = new T[_size];
			
			Clear();			
		}
		
		private int incPointer (int p)
		{
			p ++;
			if (p>=_size) {
				p=0;
			}
			return p;
		}
		
		private int decPointer (int p)
		{
			p --;
			if (p<0) {
				p=_size-1;
			}
			return p;
		}
		
		/// <summary>
		/// Отправить новый предмет в историю
		/// </summary>
		/// <param name="item">Предмет</param>
		public void Push(T item)
		{
			// Null items are ignored, so they can never be pushed.
			if (item==null) return;

			_items[_pointer]=item;			
			_pointer = incPointer (_pointer);
			// A full buffer drops its oldest entry, so the pointers never become equal after a
			// push.
			if (_pointer == _headerPointer) {
				_headerPointer = incPointer (_headerPointer);
			}
		}
		
		/// <summary>
		/// Очистить историю 
		/// </summary>
		public void Clear()
		{
			_pointer = 0;
			_headerPointer = 0;
			for (int i=0; i<_size; ++i)
			{
				_items [i] = default(T);
			}
		}
		
		/// <summary>
		/// Взять предмет из истории 
		/// </summary>
		public T Pop()
		{
			// An empty history returns the default item and leaves the pointers where they are.
			if (_pointer==_headerPointer) return _defaultItem;
			
			_pointer = decPointer (_pointer);
			return _items[_pointer];
		}

		/// <summary>
		/// Последний предмет в истории
		/// </summary>
		/// <returns>Предмет</returns>
		public T Last()
		{
			if (_pointer == _headerPointer) return _defaultItem;
			// Reads the newest entry without removing it.
			return _items[decPointer(_pointer)];;
		}

	}
}
