/// <summary>
/// Moving average of the last values added. Reset with another direction than the last one empties it,
/// so a stroke that turns does not average in the widths of the old direction.
/// </summary>
public class Buffer
{
	private readonly int[] _values;
	private int _count;
	private int _next;
	private int _direction;

	public Buffer(int size)
	{
		_values = new int[size];
	}

	public void Reset(int direction)
	{
		if (direction != _direction)
		{
			_direction = direction;
			_count = 0;
			_next = 0;
		}
	}

	public void AddValue(int value)
	{
		_values[_next] = value;
		_next = (_next + 1) % _values.Length;
		if (_count < _values.Length)
		{
			_count++;
		}
	}

	public float GetAverage()
	{
		if (_count == 0)
		{
			return 0f;
		}
		int sum = 0;
		for (int i = 0; i < _count; i++)
		{
			sum += _values[i];
		}
		return (float)sum / _count;
	}
}
