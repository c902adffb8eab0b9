/*
 * Constructs the asker by handing the pool to the base constructor.
 */
namespace DalvaTo
{
	internal partial class CvnMapItemAsker
	{
		public CvnMapItemAsker(CvnAskerPool pool)
			: base(pool)
		{
		}
	}
}
