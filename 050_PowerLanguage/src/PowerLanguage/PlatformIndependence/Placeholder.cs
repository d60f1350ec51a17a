// CSCompiler imports this namespace of the study API; none of its types is used by this part.
namespace PowerLanguage.PlatformIndependence
{
}
