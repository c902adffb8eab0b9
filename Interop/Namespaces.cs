// The contracts compiled here name this namespace in a using directive; it holds nothing they need.
namespace VirtualMatrixWinFormsLibrary { }
