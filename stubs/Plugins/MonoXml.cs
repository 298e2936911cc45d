// Stand-in for the namespace Mono.Xml (Mono's small XML parser): three scripts name it in a `using` and call
// nothing in it; a namespace needs a type to exist, so this empty class is all there is.
namespace Mono.Xml
{
	public class SecurityParser
	{
	}
}
