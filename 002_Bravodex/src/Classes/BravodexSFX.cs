using Android.Media;

namespace Bravodex.Classes
{
    /// <summary>
    /// The app's sound effects, played as system tones on the music stream. Nothing plays while
    /// the sounds setting is off.
    /// </summary>
    public class BravodexSFX
    {
        public readonly int SfxClearCancel = 0;
        public readonly int SfxMovePrompt = 1;
        public readonly int SfxEndConfirm = 2;
        public readonly int SfxStepPrompt = 3;
        public readonly int SfxStartMeasure = 4;
        public readonly int SfxCalConfirm = 5;

        /// <summary>
        /// Tone and length (ms) of each effect, indexed by its id above.
        /// </summary>
        private static readonly (Tone Tone, int Ms)[] Effects =
        {
            (Tone.PropNack, 150),
            (Tone.PropPrompt, 150),
            (Tone.PropAck, 200),
            (Tone.PropBeep, 100),
            (Tone.PropBeep2, 150),
            (Tone.PropAck, 300),
        };

        private readonly ToneGenerator _tones = new ToneGenerator(Stream.Music, 80);

        public void PlaySFX(int sfx)
        {
            if (GlobalItems.S.FlagSounds)
            {
                _tones.StartTone(Effects[sfx].Tone, Effects[sfx].Ms);
            }
        }

        /// <summary>
        /// The timer tones repeat until StopTimerSFX or the next tone.
        /// </summary>
        public void PlayTimerGreen()
        {
            if (GlobalItems.S.FlagSounds)
            {
                _tones.StartTone(Tone.SupConfirm);
            }
        }

        public void PlayTimerRed()
        {
            if (GlobalItems.S.FlagSounds)
            {
                _tones.StartTone(Tone.SupError);
            }
        }

        public void StopTimerSFX()
        {
            _tones.StopTone();
        }
    }
}
