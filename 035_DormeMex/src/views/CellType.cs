/*
 * Cell types for views; Header, with value 0, is the only member.
 */
namespace DormeMex.views
{
	enum CellType
	{
		Header = 0
	}
}
