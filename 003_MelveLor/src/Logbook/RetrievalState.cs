/*
 * Declares two retrieval states; by declaration order ReadingFiles is 0 and Sorting is 1.
 */
namespace MelveLor.Logbook {
	public enum RetrievalState {
		ReadingFiles,
		Sorting
	}
}
