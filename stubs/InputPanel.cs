// Stand-in for the handheld's on-screen keyboard (Microsoft.WindowsCE.Forms.InputPanel), a device
// this build has no equivalent of: Enabled is kept and nothing is shown.
namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel
	{
		private bool _enabled;

		public bool Enabled
		{
			get{return _enabled;}
			set{_enabled = value;}
		}
	}
}
