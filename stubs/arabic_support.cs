// Stand-in for the ArabicSupport library, which loading_text.cs imports and does not call. A
// namespace exists in an assembly only through a type, so it holds one empty placeholder.
namespace ArabicSupport {
	static class placeholder { }
}
