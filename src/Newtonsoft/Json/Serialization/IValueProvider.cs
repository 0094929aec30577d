/*
 * Interface pairing SetValue and GetValue on a target object, with values passed as object.
 */
namespace Newtonsoft.Json.Serialization
{
	public interface IValueProvider
	{
		void SetValue(object target, object value);
		object GetValue(object target);
	}
}
