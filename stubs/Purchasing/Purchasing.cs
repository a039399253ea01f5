// Stand-in for the billing service's namespace (billing is not rebuilt): the scripts name it and call nothing
// from it, so it holds only this marker; nothing here can be bought.
namespace Stores.Purchasing
{
	internal static class BillingUnavailable { }
}
