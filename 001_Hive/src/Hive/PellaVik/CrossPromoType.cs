/*
 * Two cross-promotion kinds, numbered 0 and 1.
 */
namespace Hive.PellaVik
{
	public enum CrossPromoType
	{
		Veltano = 0,
		Tapdaq = 1
	}
}
