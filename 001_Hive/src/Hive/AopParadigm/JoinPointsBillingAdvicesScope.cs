/*
 * Serves only as the target type of the billing extension methods.
 */
namespace Hive.AopParadigm
{
	public class JoinPointsBillingAdvicesScope
	{
	}
}
