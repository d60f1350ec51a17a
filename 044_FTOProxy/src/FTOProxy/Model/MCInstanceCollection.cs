/*
 * Declares MCInstanceCollectionChanged, a parameterless void delegate for change notification.
 */
using System.ServiceModel;
using BraraVex;

namespace FTOProxy.Model
{
	public delegate void MCInstanceCollectionChanged();
}
