/*
 * Builds the critique shown for a flagged measurement: a numeric warning code, a localized title
 * and body text, and an ordered list of drawable images. FromWarning maps a
 * SyraVel.BravodexWarnings value to one of the public static factories. Some factories also choose
 * their text and images from the measurement mode. Every factory reads its strings through the
 * application context at call time and returns a new object with its own new image list, so no
 * state is shared between calls.
 */
using System;
using System.Collections.Generic;

namespace Bravodex.Model
{
    /// <summary>
    /// One image entry of a critique. ImageFile holds a Resource.Drawable ID. The factories here
    /// set SubTitle to an empty string and leave MainText null.
    /// </summary>
    public class MeasurementCritiqueImage
    {

        public string MainText;
        public string SubTitle;
        public int ImageFile;

    }

    public class MeasurementCritique
    {
        /// <summary>
        /// Codes used here: 710 for movement and for the missing 180 rotation, 720 for rotation,
        /// 731 for timing, 740 for too-fast rotation, 750 for jerk and for no space detected, 760
        /// for an invalid shape, and 1000 when no specific critique applies. Because 710 and 750
        /// are each shared, the code alone cannot tell those cases apart.
        /// </summary>
        public int WarningCode;
        public string Title;
        public string WarningText;
        /// <summary>
        /// Every factory adds at least one image, so this list is never empty, and the images keep
        /// the order in which they were added.
        /// </summary>
        public List<MeasurementCritiqueImage> ImageList;

        /// <summary>
        /// Fallback critique. It is the only factory that uses the ImpossibleCaption title rather
        /// than the general caption, and it shows just the default image.
        /// </summary>
        public static MeasurementCritique CritiqueImpossible()
        {
            const int warningCode = 1000;

            // A new list on each call, so changing one critique's images does not affect
            // another's.
            List<MeasurementCritiqueImage> list = new List<MeasurementCritiqueImage>();
            list.Add(new MeasurementCritiqueImage
            {
                ImageFile = Resource.Drawable.CritiqueDefault,
                SubTitle = ""
            });

            // Both strings are resolved on each call, so they follow the app's current language
            // resources.
            return new MeasurementCritique
            {
                WarningCode = warningCode,
                Title = Android.App.Application.Context.GetString(Resource.String.MeasurementCritique_GeneralCritiqueImpossibleCaption),
                WarningText = Android.App.Application.Context.GetString(Resource.String.MeasurementCritique_GeneralCritiqueImpossible),
                ImageList = list
            };
        }

        /// <summary>
        /// Fixed critique with no mode-specific content: the general caption, the rotation-too-fast
        /// text and the default image.
        /// </summary>
        public static MeasurementCritique RotationTooFast()
        {
            const int warningCode = 740;

            List<MeasurementCritiqueImage> list = new List<MeasurementCritiqueImage>();
            list.Add(new MeasurementCritiqueImage
            {
                ImageFile = Resource.Drawable.CritiqueDefault,
                SubTitle = ""
            });

            return new MeasurementCritique
            {
                WarningCode = warningCode,
                Title = Android.App.Application.Context.GetString(Resource.String.MeasurementCritique_GeneralCritiqueCaption),
                WarningText = Android.App.Application.Context.GetString(Resource.String.MeasurementCritique_GeneralCritiqueRotationTooFast),
                ImageList = list
            };
        }

        /// <summary>
        /// FromWarning also returns this for WarningNoSpaceDetected, so both warnings produce code
        /// 750 with the jerk text and the default image.
        /// </summary>
        public static MeasurementCritique JerkError()
        {
            const int warningCode = 750;

            List<MeasurementCritiqueImage> list = new List<MeasurementCritiqueImage>();
            list.Add(new MeasurementCritiqueImage
            {
                ImageFile = Resource.Drawable.CritiqueDefault,
                SubTitle = ""
            });

            return new MeasurementCritique
            {
                WarningCode = warningCode,
                Title = Android.App.Application.Context.GetString(Resource.String.MeasurementCritique_GeneralCritiqueCaption),
                WarningText = Android.App.Application.Context.GetString(Resource.String.MeasurementCritique_GeneralCritiqueJerkError),
                ImageList = list
            };
        }


        /// <summary>
        /// Same layout as the other fixed critiques; only code 760 and the invalid-shape text
        /// differ.
        /// </summary>
        public static MeasurementCritique ShapeInvalidError()
        {
            const int warningCode = 760;

            List<MeasurementCritiqueImage> list = new List<MeasurementCritiqueImage>();
            list.Add(new MeasurementCritiqueImage
            {
                ImageFile = Resource.Drawable.CritiqueDefault,
                SubTitle = ""
            });

            return new MeasurementCritique
            {
                WarningCode = warningCode,
                Title = Android.App.Application.Context.GetString(Resource.String.MeasurementCritique_GeneralCritiqueCaption),
                WarningText = Android.App.Application.Context.GetString(Resource.String.MeasurementCritique_GeneralCritiqueShapeInvalidError),
                ImageList = list
            };
        }



        /// <summary>
        /// Each case returns directly. Result and mode are passed on only to the four factories
        /// that accept them, and the remaining factories give the same content for any measurement.
        /// </summary>
        public static MeasurementCritique FromWarning(SyraVel.BravodexWarnings warning, SyraVel.BravodexResult result, SyraVel.BravodexModes mode)
        {
            switch(warning)
            {
                case SyraVel.BravodexWarnings.WarningTiming:
                    return TimeWarning(result, mode);
                case SyraVel.BravodexWarnings.WarningMovement:
                    return UnexpectedMovementWarning(result, mode);
                case SyraVel.BravodexWarnings.WarningNoRotation:
                    return RotationWarning(result, mode);
                case SyraVel.BravodexWarnings.WarningNo180Rotation:
                    return Space180Warning(result, mode);
                case SyraVel.BravodexWarnings.WarningRotationTooFast:
                    return RotationTooFast();
                case SyraVel.BravodexWarnings.WarningJerk:
                    return JerkError();
                case SyraVel.BravodexWarnings.WarningNoSpaceDetected:
                    return JerkError();
                case SyraVel.BravodexWarnings.WarningShapeInvalid:
                    return ShapeInvalidError();
                // Any warning value not listed above, including one cast from an unknown integer,
                // ends here with code 1000.
                default:
                    return CritiqueImpossible();
            }
        }

        /// <summary>
        /// Builds the timing critique with the same two images for every mode. Every "%1" in the
        /// timing text is replaced by "8" when the global FlagUseBLE is on and by "4" otherwise.
        /// The flag is read when the critique is built, and text without the placeholder is left
        /// unchanged.
        /// </summary>
        public static MeasurementCritique TimeWarning(SyraVel.BravodexResult result, SyraVel.BravodexModes mode)
        {

            const int warningCode = 731;

            // The timing name picture comes first, then the timing picture.
            List<MeasurementCritiqueImage> list = new List<MeasurementCritiqueImage>();
            list.Add(new MeasurementCritiqueImage
            {
                ImageFile = Resource.Drawable.CritiqueTimingName,
                SubTitle = ""
            });
            list.Add(new MeasurementCritiqueImage
            {
                ImageFile = Resource.Drawable.CritiqueTiming,
                SubTitle = ""
            });

            return new MeasurementCritique
            {
                WarningCode = warningCode,
                Title = Android.App.Application.Context.GetString(Resource.String.MeasurementCritique_GeneralCritiqueCaption),
                WarningText = Android.App.Application.Context.GetString(Resource.String.MeasurementCritique_TimeWarning)
                               .Replace("%1", Classes.GlobalItems.S.FlagUseBLE ? "8" : "4"),
                ImageList = list
            };
        }


        /// <summary>
        /// The text is the same for every mode, but the images depend on it: four for PlainAngle,
        /// five for Diameter, and only the default image for every other mode.
        /// </summary>
        public static MeasurementCritique UnexpectedMovementWarning(SyraVel.BravodexResult result, SyraVel.BravodexModes mode)
        {
            const int warningCode = 710;

            List<MeasurementCritiqueImage> list = new List<MeasurementCritiqueImage>();
            // Two separate string resources are joined with one space.
            String warningText = Android.App.Application.Context.GetString(Resource.String.MeasurementCritique_TooMuchMovement)
                    + " "
                    + Android.App.Application.Context.GetString(Resource.String.MeasurementCritique_TransmissionFailed);

            switch (mode)
            {
                case SyraVel.BravodexModes.PlainAngle:
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueAngleName,
                        SubTitle = ""
                    });
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueTookOff,
                        SubTitle = ""
                    });
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueMax4SecsAngle,
                        SubTitle = ""
                    });
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueConstantSpeedAngle,
                        SubTitle = ""
                    });
                    break;
                // The hold-parallel picture in this set also appears in RotationWarning and
                // Space180Warning.
                case SyraVel.BravodexModes.Diameter:
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueDiameterName,
                        SubTitle = ""
                    });
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueTransmissionDiameterSound,
                        SubTitle = ""
                    });
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueDiameterHoldToParallel,
                        SubTitle = ""
                    });
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueDiameterHoldToParallelYourself,
                        SubTitle = ""
                    });
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueDiameterLikeOldPhone,
                        SubTitle = ""
                    });
                    break;
                // Modes without a case here, such as Radius or VerticalAngle, get only the default
                // image, although RotationWarning does have cases for them.
                default:
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueDefault,
                        SubTitle = ""
                    });
                    break;
            }
            return new MeasurementCritique
            {
                WarningCode = warningCode,
                Title = Android.App.Application.Context.GetString(Resource.String.MeasurementCritique_GeneralCritiqueCaption),
                WarningText = warningText,
                ImageList = list
            };
        }

        /// <summary>
        /// Text and images are picked from mode independently. Diameter and Circumference get the
        /// not-enough-rotation sentence, and every other mode gets the exceeded-rotation sentence.
        /// In both cases the transmission-failed sentence follows after a space.
        /// </summary>
        public static MeasurementCritique RotationWarning(SyraVel.BravodexResult result, SyraVel.BravodexModes mode)
        {
            const int warningCode = 720;

            List<MeasurementCritiqueImage> list = new List<MeasurementCritiqueImage>();
            // Starts empty and is always replaced by one of the two branches below.
            String warningText = "";
            if(mode == SyraVel.BravodexModes.Diameter || mode == SyraVel.BravodexModes.Circumference)
            {
                warningText = Android.App.Application.Context.GetString(Resource.String.MeasurementCritique_NotEnoughRotation)
                    + " "
                    + Android.App.Application.Context.GetString(Resource.String.MeasurementCritique_TransmissionFailed);
            }
            else
            {
                warningText = Android.App.Application.Context.GetString(Resource.String.MeasurementCritique_ExceededRotation)
                    + " "
                    + Android.App.Application.Context.GetString(Resource.String.MeasurementCritique_TransmissionFailed);
            }

            // Image counts: five for PlainAngle and VerticalAngle, which differ only in the first,
            // name image; three for Diameter and Radius; four for CircleArc. Circumference has no
            // case, so with Circumference the result pairs the not-enough-rotation text with only
            // the default image.
            switch (mode)
            {
                case SyraVel.BravodexModes.PlainAngle:
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueAngleName,
                        SubTitle = ""
                    });
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueAngle90,
                        SubTitle = ""
                    });
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueFullRotationAngle,
                        SubTitle = ""
                    });
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueTransmissionAngleSound,
                        SubTitle = ""
                    });
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueAngleBackToStart,
                        SubTitle = ""
                    });
                    break;
                // Of these three, the first and last are the same two images Space180Warning uses.
                case SyraVel.BravodexModes.Diameter:
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueDiameterName,
                        SubTitle = ""
                    });
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueDiameterCompleteCircle,
                        SubTitle = ""
                    });
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueDiameterHoldToParallel,
                        SubTitle = ""
                    });
                    break;
                // Radius has its own three images, including its own transmission-sound picture
                // instead of the one the angle modes share.
                case SyraVel.BravodexModes.Radius:
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueRadiusName,
                        SubTitle = ""
                    });
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueRadiusFullRotation,
                        SubTitle = ""
                    });
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueRadiusTransmissionSound,
                        SubTitle = ""
                    });
                    break;
                // After its own two images, it reuses the angle modes' transmission-sound and
                // back-to-start pictures.
                case SyraVel.BravodexModes.CircleArc:
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueCircleArcName,
                        SubTitle = ""
                    });
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueCircleArcFullRotation,
                        SubTitle = ""
                    });
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueTransmissionAngleSound,
                        SubTitle = ""
                    });
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueAngleBackToStart,
                        SubTitle = ""
                    });
                    break;
                case SyraVel.BravodexModes.VerticalAngle:
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueVerticalAngleName,
                        SubTitle = ""
                    });
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueAngle90,
                        SubTitle = ""
                    });
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueFullRotationAngle,
                        SubTitle = ""
                    });
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueTransmissionAngleSound,
                        SubTitle = ""
                    });
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueAngleBackToStart,
                        SubTitle = ""
                    });
                    break;
                default:
                    list.Add(new MeasurementCritiqueImage
                    {
                        ImageFile = Resource.Drawable.CritiqueDefault,
                        SubTitle = ""
                    });
                    break;
            }
            return new MeasurementCritique
            {
                WarningCode = warningCode,
                Title = Android.App.Application.Context.GetString(Resource.String.MeasurementCritique_GeneralCritiqueCaption),
                WarningText = warningText,
                ImageList = list
            };
        }

        /// <summary>
        /// Ignores mode and always returns the two diameter images. It uses code 710 and the same
        /// too-much-movement text as UnexpectedMovementWarning, so only the images differ: in
        /// Diameter mode the movement warning gives five images and this one gives two.
        /// </summary>
        public static MeasurementCritique Space180Warning(SyraVel.BravodexResult result, SyraVel.BravodexModes mode)
        {
            const int warningCode = 710;

            String warningText = Android.App.Application.Context.GetString(Resource.String.MeasurementCritique_TooMuchMovement)
                    + " "
                    + Android.App.Application.Context.GetString(Resource.String.MeasurementCritique_TransmissionFailed);

            List<MeasurementCritiqueImage> list = new List<MeasurementCritiqueImage>();

            // Diameter images are used even in an angle mode, because mode is never consulted
            // here.
            list.Add(new MeasurementCritiqueImage
            {
                ImageFile = Resource.Drawable.CritiqueDiameterName,
                SubTitle = ""
            });
            list.Add(new MeasurementCritiqueImage
            {
                ImageFile = Resource.Drawable.CritiqueDiameterHoldToParallel,
                SubTitle = ""
            });


            // The general caption is used here, as in every factory except CritiqueImpossible.
            return new MeasurementCritique
            {
                WarningCode = warningCode,
                Title = Android.App.Application.Context.GetString(Resource.String.MeasurementCritique_GeneralCritiqueCaption),
                WarningText = warningText,
                ImageList = list
            };
        }
    }
}
