using System.Text.RegularExpressions;

namespace Privovia.Tools
{
	/// <summary>
	/// Static validation helpers.
	/// </summary>
	public static class Validators
	{

		/* According to RFC6530 the validity of TLDs should not
		 * be determinded by the presence of one or two dots but
		 * should still take it as a representative estimator. */

		//                  user            domain segment   TLD
		public static bool IsValidMail(string inp){

			// The local part allows single dots between characters only. The domain needs at least
			// one dot, and each label starts with a letter.
			Regex reg = new Regex(@"^[-!#$%&'*+/0-9=?A-Z^_a-z{|}~](\.?[-!#$%&'*+/0-9=?A-Z^_a-z{|}~])*@[a-zA-Z](-?[a-zA-Z0-9])*(\.[a-zA-Z](-?[a-zA-Z0-9])*)+$");
			return reg.IsMatch(inp);
		}
	}
}
