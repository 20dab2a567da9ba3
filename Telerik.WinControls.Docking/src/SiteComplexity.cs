/*
 * Internal site complexity levels, where Unknown is zero and the others are single bits.
 */
namespace Telerik.WinControls.Docking
{
	enum SiteComplexity
	{
		Unknown = 0,
		Empty = 0x01,
		Plain = 0x02,
		ComplexMultiple = 0x04,
		ComplexPlanar = 0x08,
	}
}
