/*
 * Names the parts of a node: None (0), Top (1) and Bottom (2).
 */
namespace DormeMex.views
{
	public enum NodePart
	{
		None = 0,
		Top = 1,
		Bottom = 2
	}
}
