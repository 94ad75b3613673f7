/*
 * Carries a message's GUID, email and SID, and renders them as three lines of text.
 */
using System;
using CALBEREL.Atlas;

namespace CALBEREL.Atlas.User.MIS
{
	public class MISMessageParam
	{
		public ATGuid Guid = ATGuid.EmptyGuid ();
		public string Email;
		public string Sid;

		/// <summary>
		/// The message is valid when at least one of Sid or Email is non-empty; the Guid is not
		/// checked.
		/// </summary>
		public bool IsValid ()
		{
			if ((string.IsNullOrEmpty (Sid)) && (string.IsNullOrEmpty (Email))) {				
				return false;
			}
			return true;
		}

		public override string ToString ()
		{			
			System.Text.StringBuilder sb = new System.Text.StringBuilder ();	
			sb.AppendFormat ("Guid: {0}", this.Guid.ToString());
			sb.AppendLine();
			// A null or empty value prints as the marker NullOrEmpty instead of a blank.
			if (string.IsNullOrEmpty (this.Sid)) {				
				sb.Append ("Sid: NullOrEmpty");								
			}
			else {
				sb.AppendFormat ("Sid: {0}", this.Sid);
			}
			sb.AppendLine();
			if (string.IsNullOrEmpty (this.Email)) {				
				sb.Append ("Email: NullOrEmpty");				
			}
			else {
				sb.AppendFormat ("Email: {0}", this.Email);
			}
			sb.AppendLine();
			return sb.ToString();
		}
	}
}
