/*
 * Delegate type for handlers that receive a sender object and a ValidationEventArgs.
 */
namespace Newtonsoft.Json.Schema
{
	public delegate void ValidationEventHandler(object sender, ValidationEventArgs e);
}
