/*
 * Categories that choose which monitoring copy Emailer adds to a message.
 */
namespace Fentevan.Email
{
	public enum EmailCode
	{
		Info,
		Sale,
		Error,
		Error404,
	}
}
