/*
 * Error codes for disc preview; Success is zero, the others count upward from one.
 */
namespace Bravenia.Logic.DiscPreview
{
	public enum DiscPreviewErrorType
	{
		Success = 0,
		ASSetContentsList = 1,
		ASGetPreviewInterface,
		ASGetStructure,
		ASGetDetailsFile,
		DiscPreviewTreeData,
		MakePreviewFile,
		ReadXmlFile,
	}
}
