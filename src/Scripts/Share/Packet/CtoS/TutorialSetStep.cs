/*
 * Client-to-server request that saves how far the tutorial has gone, as one integer step.
 */
namespace Share.Packet.CtoS
{
	/// <summary>
	/// 튜토리얼 진행 단계 저장 요청
	/// </summary>
	public class TutorialSetStep : ICtoSPacket
	{
		/// <summary>
		/// Step 0 is the default.
		/// </summary>
		public TutorialSetStep()
		{
			this.TutorialStep = 0;
		}

		public TutorialSetStep(int _TutorialStep)
		{
			this.TutorialStep = _TutorialStep;
		}

		public int TutorialStep				{ get; set; }		// Const_Tutorial.TUTORIAL_STEP

		public override string Url()
		{
			return UrlCollection.TutorialSetStep;
		}
	}
}
