using Container.Services.Config;

namespace BelnoBex {
	/// <summary>
	/// The old format held nothing of BelnoBex's own, so only the common values move.
	/// </summary>
	public class BelnoBexConfigConverter : ConfigConverterBase {
		public override void SpecificConvertV1_V2(IConfigProps configV2) {
		}
	}
}
