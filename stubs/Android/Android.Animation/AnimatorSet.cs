// Stand-in of Android.Animation.AnimatorSet (Mono.Android binding): animations played together; see
// Animator for how they run here.
namespace Android.Animation
{
	public partial class AnimatorSet : Animator
	{
		Animator[] items = new Animator[0];

		public void PlayTogether(params Animator[] items)
		{
			this.items = items;
		}

		protected override void Run()
		{
			foreach (Animator a in items)
			{
				a.Start();
			}
		}
	}
}
