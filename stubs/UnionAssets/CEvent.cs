// Stands in for the event-data type of the native-dialog plug-in's event system.
namespace UnionAssets.FLE {
	public class CEvent {}
}
