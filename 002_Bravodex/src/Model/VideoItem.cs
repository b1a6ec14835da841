/*
 * Maps each VideoItemEnum member to a fixed bundle of playback data: a raw video resource, a still
 * drawable, an android.resource URI built from the package name and the video id, a frame size and
 * its aspect ratio, a localized caption and a loop flag. All the work happens once, in the
 * constructor, which switches on the requested member and fills the public fields; nothing in the
 * class changes them afterwards. Captions come through the given Context. Some also depend on
 * GlobalItems.S.FlagUseBLE as it stands at construction, so a later change to that flag does not
 * reach an item already built.
 */
using System;
using System.Text;

using Android.Content;
using Android.Net;
using Bravodex.Classes;
using Uri = Android.Net.Uri;

namespace Bravodex.Model
{
    /// <summary>
    /// A plain holder whose public fields carry no validation. Each instance describes exactly one
    /// clip, chosen by the enum member passed to the constructor.
    /// </summary>
    public class VideoItem
    {
        /// <summary>
        /// Members fall into six runs in this order: phone animations (0-4), phone videos (5-11),
        /// Bravodex animations (12-26), small Bravodex videos (27-41), large Bravodex videos
        /// (42-56) and two standalone clips (57, 58). The trailing numbers are the implicit values.
        /// Adding a member anywhere but the end shifts every later value and leaves those number
        /// comments wrong, so anything that stores or computes with these values would point at a
        /// different clip.
        /// </summary>
        public enum VideoItemEnum
        {
            /// <summary>
            /// Every Ani member, phone or Bravodex, is built with a 640x260 frame and LoopVideo set
            /// to true.
            /// </summary>
            AniObjectPhone,         // 0
            AniSpacePhone,          // 1
            AniHeightPhone,         // 2
            AniInclinePhone,        // 3
            AniAnglePhone,          // 4

            /// <summary>
            /// Phone Vid members use a 640x360 frame and leave LoopVideo false. Their captions come
            /// from video_stabilier, tap_set_first or vids_move_tap, depending on the member.
            /// </summary>
            VidObjectSmallPhone,    // 5
            VidObjectLargePhone,    // 6
            VidSpaceSmallPhone,     // 7
            VidSpaceLargePhone,     // 8
            VidHeightPhone,         // 9
            VidInclinePhone,        // 10
            VidAnglePhone,          // 11

            /// <summary>
            /// The Bravodex animation group keeps the same 640x260 size as the phone animations
            /// above it.
            /// </summary>
            AniObjectBravodexE2E,    // 12
            AniObjectBravodexP2P,    // 13
            AniSpaceBravodex,        // 14
            AniHeightBravodex,       // 15
            AniInclineBravodex,      // 16
            AniAngleBravodex,        // 17
            AniThicknessBravodex,    // 18
            AniPiperunBravodex,      // 19
            AniHLevelBravodex,       // 20
            AniVLevelBravodex,       // 21
            AniGradientBravodex,     // 22
            AniHLevelDistBravodex,   // 23
            AniVLevelDistBravodex,   // 24
            AniArea2DBravodex,       // 25
            AniVolume3DBravodex,     // 26

            /// <summary>
            /// The Small and Large Bravodex groups list the measuring modes in the same order, so a
            /// Small member and its Large member are always 15 apart (27 and 42, 41 and 56).
            /// </summary>
            VidObjectSmallBravodexE2E, // 27
            VidObjectSmallBravodexP2P, // 28
            VidSpaceSmallBravodex,     // 29
            VidHeightSmallBravodex,    // 30
            VidInclineSmallBravodex,   // 31
            VidAngleSmallBravodex,     // 32
            VidThicknessSmallBravodex, // 33
            VidPiperunSmallBravodex,   // 34
            VidHLevelSmallBravodex,    // 35
            VidVLevelSmallBravodex,    // 36
            VidGradientSmallBravodex,  // 37
            VidHLevelDistSmallBravodex,// 38
            VidVLevelDistSmallBravodex,// 39
            VidArea2DSmallBravodex,    // 40
            VidVolume3DSmallBravodex,  // 41

            /// <summary>
            /// Every Large Bravodex member gets the same vids_move_tap caption and a 640x360 frame;
            /// only the video and the still vary between them.
            /// </summary>
            VidObjectLargeBravodexE2E, // 42
            VidObjectLargeBravodexP2P, // 43
            VidSpaceLargeBravodex,     // 44
            VidHeightLargeBravodex,    // 45
            VidInclineLargeBravodex,   // 46
            VidAngleLargeBravodex,     // 47
            VidThicknessLargeBravodex, // 48
            VidPiperunLargeBravodex,   // 49
            VidHLevelLargeBravodex,    // 50
            VidVLevelLargeBravodex,    // 51
            VidGradientLargeBravodex,  // 52
            VidHLevelDistLargeBravodex,// 53
            VidVLevelDistLargeBravodex,// 54
            VidArea2DLargeBravodex,    // 55
            VidVolume3DLargeBravodex,  // 56

            /// <summary>
            /// Calibration and WakeupBravodex are not tied to a measuring mode.
            /// </summary>
            Calibration,              // 57

            WakeupBravodex,            // 58
        }

        /// <summary>
        /// Raw resource id of the clip. It is private, so it reaches callers only through uri,
        /// which embeds it as the last path segment.
        /// </summary>
        private int vidID;
        /// <summary>
        /// Drawable id of the still shown for the clip; only the constructor assigns it. Several
        /// Small Bravodex cases pair a _v2 video with a still whose name lacks that suffix, so the
        /// two ids need not share a name.
        /// </summary>
        public int StillID { get; private set; }
        public Uri uri;
        /// <summary>
        /// Width and height are nominal pixel sizes set per case as constants; nothing here reads
        /// them from the video itself.
        /// </summary>
        public int width;
        public int height;
        /// <summary>
        /// Width divided by height in float: 640x260 gives about 2.4615, 640x360 about 1.7778 and
        /// 568x320 exactly 1.775. It stays 0 when no case matched.
        /// </summary>
        public float ratio;

        public VideoItemEnum  which;
        /// <summary>
        /// Localized caption, built once in the constructor from one or two resource strings; null
        /// if no case matched.
        /// </summary>
        public string text;
        /// <summary>
        /// Never assigned in this class, so it is false unless outside code sets it.
        /// </summary>
        public bool StartTextOnly;
        /// <summary>
        /// Set to true only in the Ani cases. Every Vid case, Calibration and WakeupBravodex leave
        /// it false.
        /// </summary>
        public bool LoopVideo;

        /// <summary>
        /// context supplies the package name for the URI and all localized strings. Each case sets
        /// vidID, StillID, uri, width, height, ratio and text in that order and then breaks. There
        /// is no default branch, so a value cast from an int outside 0 to 58 matches nothing and
        /// leaves zero ids, null uri and text, zero size and ratio 0.
        /// </summary>
        public VideoItem(Context context, VideoItemEnum what)
        {
            // Assigned before the switch, so it holds the requested value even when no case
            // matches.
            which = what;
            switch (what)
            {
                // Trace for AniObjectPhone: the URI ends in the decimal brett_phone raw id, the
                // ratio is 640f/260f, about 2.4615, and the caption is the object string, one
                // space, then the move string.
                case VideoItemEnum.AniObjectPhone:
                    vidID = Resource.Raw.brett_phone;
                    StillID = Resource.Drawable.brett_phone;
                    // The raw id goes in as its decimal ToString(), which is the numeric-id form
                    // the android.resource scheme resolves.
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    // Both operands are cast to float because plain int division would give
                    // 640/260 = 2 and 640/360 = 1, losing the fraction.
                    width = 640; height = 260; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_phonemove_obj) + " " +
                           context.GetString(Resource.String.vids_phonemove_move);
                    LoopVideo = true;
                    break;
                case VideoItemEnum.AniSpacePhone:
                    vidID = Resource.Raw.handle_phone;
                    StillID = Resource.Drawable.handle_phone;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 260; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_phonemove_space) + " " +
                        context.GetString(Resource.String.vids_phonemove_move);
                    LoopVideo = true;
                    break;
                // AniHeightPhone, AniInclinePhone and AniAnglePhone use the same space-plus-move
                // caption as AniSpacePhone; only their video and still differ.
                case VideoItemEnum.AniHeightPhone:
                    vidID = Resource.Raw.plumb_phone;
                    StillID = Resource.Drawable.plumb_phone;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 260; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_phonemove_space) + " " +
                        context.GetString(Resource.String.vids_phonemove_move);
                    LoopVideo = true;
                    break;
                case VideoItemEnum.AniInclinePhone:
                    vidID = Resource.Raw.ramp_phone;
                    StillID = Resource.Drawable.ramp_phone;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 260; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_phonemove_space) + " " +
                        context.GetString(Resource.String.vids_phonemove_move);
                    LoopVideo = true;
                    break;
                case VideoItemEnum.AniAnglePhone:
                    vidID = Resource.Raw.angle_phone;
                    StillID = Resource.Drawable.angle_phone;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 260; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_phonemove_space) + " " +
                        context.GetString(Resource.String.vids_phonemove_move);
                    LoopVideo = true;
                    break;
                // The Bravodex animations follow the phone layout. E2E and P2P differ in video
                // (brett_hold against brett_hold_hx) and in caption, with P2P using
                // vids_phonemove_p2p as its leading string.
                case VideoItemEnum.AniObjectBravodexE2E:
                    vidID = Resource.Raw.brett_hold;
                    StillID = Resource.Drawable.brett_hold;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 260; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_phonemove_obj) + " " +
                           context.GetString(Resource.String.vids_phonemove_move);
                    LoopVideo = true;
                    break;
                case VideoItemEnum.AniObjectBravodexP2P:
                    vidID = Resource.Raw.brett_hold_hx;
                    StillID = Resource.Drawable.brett_hold_hx;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 260; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_phonemove_p2p) + " " +
                           context.GetString(Resource.String.vids_phonemove_move);
                    LoopVideo = true;
                    break;
                // From AniSpaceBravodex through AniVLevelDistBravodex, every case except
                // AniPiperunBravodex builds its caption as the space string, one space, then the
                // move string.
                case VideoItemEnum.AniSpaceBravodex:
                    vidID = Resource.Raw.space_hold;
                    StillID = Resource.Drawable.space_hold;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 260; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_phonemove_space) + " " +
                        context.GetString(Resource.String.vids_phonemove_move);
                    LoopVideo = true;
                    break;
                case VideoItemEnum.AniHeightBravodex:
                    vidID = Resource.Raw.hx_hold;
                    StillID = Resource.Drawable.hx_hold;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 260; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_phonemove_space) + " " +
                        context.GetString(Resource.String.vids_phonemove_move);
                    LoopVideo = true;
                    break;
                case VideoItemEnum.AniInclineBravodex:
                    vidID = Resource.Raw.incline_iso;
                    StillID = Resource.Drawable.incline_iso;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 260; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_phonemove_space) + " " +
                        context.GetString(Resource.String.vids_phonemove_move);
                    LoopVideo = true;
                    break;
                case VideoItemEnum.AniAngleBravodex:
                    vidID = Resource.Raw.angle_iso;
                    StillID = Resource.Drawable.angle_iso;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 260; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_phonemove_space) + " " +
                        context.GetString(Resource.String.vids_phonemove_move);
                    LoopVideo = true;
                    break;
                case VideoItemEnum.AniThicknessBravodex:
                    vidID = Resource.Raw.thickness_iso;
                    StillID = Resource.Drawable.thickness_iso;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 260; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_phonemove_space) + " " +
                        context.GetString(Resource.String.vids_phonemove_move);
                    LoopVideo = true;
                    break;
                // AniPiperunBravodex, AniArea2DBravodex and AniVolume3DBravodex use the move
                // string alone, with no leading mode string and no joining space.
                case VideoItemEnum.AniPiperunBravodex:
                    vidID = Resource.Raw.piperun_hold;
                    StillID = Resource.Drawable.piperun_hold;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 260; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_phonemove_move);
                    LoopVideo = true;
                    break;
                case VideoItemEnum.AniHLevelBravodex:
                    vidID = Resource.Raw.hlevel_iso;
                    StillID = Resource.Drawable.hlevel_iso;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 260; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_phonemove_space) + " " +
                        context.GetString(Resource.String.vids_phonemove_move);
                    LoopVideo = true;
                    break;
                case VideoItemEnum.AniVLevelBravodex:
                    vidID = Resource.Raw.vlevel_iso;
                    StillID = Resource.Drawable.vlevel_iso;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 260; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_phonemove_space) + " " +
                        context.GetString(Resource.String.vids_phonemove_move);
                    LoopVideo = true;
                    break;
                case VideoItemEnum.AniGradientBravodex:
                    vidID = Resource.Raw.gradient_iso;
                    StillID = Resource.Drawable.gradient_iso;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 260; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_phonemove_space) + " " +
                        context.GetString(Resource.String.vids_phonemove_move);
                    LoopVideo = true;
                    break;
                case VideoItemEnum.AniHLevelDistBravodex:
                    vidID = Resource.Raw.hlevel_hold;
                    StillID = Resource.Drawable.hlevel_hold;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 260; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_phonemove_space) + " " +
                        context.GetString(Resource.String.vids_phonemove_move);
                    LoopVideo = true;
                    break;
                case VideoItemEnum.AniVLevelDistBravodex:
                    vidID = Resource.Raw.vlevel_hold;
                    StillID = Resource.Drawable.vlevel_hold;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 260; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_phonemove_space) + " " +
                        context.GetString(Resource.String.vids_phonemove_move);
                    LoopVideo = true;
                    break;
                case VideoItemEnum.AniArea2DBravodex:
                    vidID = Resource.Raw.area2d_hold;
                    StillID = Resource.Drawable.area2d_hold;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 260; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_phonemove_move);
                    LoopVideo = true;
                    break;
                case VideoItemEnum.AniVolume3DBravodex:
                    vidID = Resource.Raw.volume3d_hold;
                    StillID = Resource.Drawable.volume3d_hold;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 260; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_phonemove_move);
                    LoopVideo = true;
                    break;
                // The phone Vid cases are listed in a different order from the enum. A switch
                // matches by value, so the order of cases here has no effect on the result.
                case VideoItemEnum.VidAnglePhone:
                    vidID = Resource.Raw.vid_move_angle_phone;
                    StillID = Resource.Drawable.vid_move_angle_phone;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    // A 640x360 frame gives a ratio of about 1.7778, a taller shape than the
                    // 640x260 animations.
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.video_stabilier);
                    break;
                case VideoItemEnum.VidInclinePhone:
                    vidID = Resource.Raw.vid_move_incline_phone;
                    StillID = Resource.Drawable.vid_move_incline_phone;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.video_stabilier);
                    break;
                case VideoItemEnum.VidHeightPhone:
                    vidID = Resource.Raw.vid_move_height_phone;
                    StillID = Resource.Drawable.vid_move_height_phone;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.video_stabilier);
                    break;
                // The small phone clips (object and space) get tap_set_first, and their large
                // counterparts get vids_move_tap with the substitution below.
                case VideoItemEnum.VidObjectSmallPhone:
                    vidID = Resource.Raw.vid_move_obj_small_phone;
                    StillID = Resource.Drawable.vid_move_obj_small_phone;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.tap_set_first);
                    break;
                case VideoItemEnum.VidObjectLargePhone:
                    vidID = Resource.Raw.vid_move_obj_large_phone;
                    StillID = Resource.Drawable.vid_move_obj_large_phone;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    // Each %1 in vids_move_tap becomes "8" when GlobalItems.S.FlagUseBLE is true
                    // and "4" otherwise. The flag is read here, so the caption stays fixed for
                    // this instance. If the string holds no %1, Replace returns it unchanged.
                    text = context.GetString(Resource.String.vids_move_tap).Replace("%1",GlobalItems.S.FlagUseBLE ? "8" : "4");
                    break;
                case VideoItemEnum.VidSpaceSmallPhone:
                    vidID = Resource.Raw.vid_move_space_small_phone;
                    StillID = Resource.Drawable.vid_move_space_small_phone;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.tap_set_first);
                    break;
                case VideoItemEnum.VidSpaceLargePhone:
                    vidID = Resource.Raw.vid_move_space_large_phone;
                    StillID = Resource.Drawable.vid_move_space_large_phone;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_move_tap).Replace("%1",GlobalItems.S.FlagUseBLE ? "8" : "4");
                    break;

                // The Small Bravodex object clips use the same leading strings as their animations
                // (object for E2E, p2p for P2P) but without the move string.
                case VideoItemEnum.VidObjectSmallBravodexE2E:
                    vidID = Resource.Raw.vid_move_obj_small_force;
                    StillID = Resource.Drawable.vid_move_obj_small_force;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_phonemove_obj);
                    break;
                case VideoItemEnum.VidObjectSmallBravodexP2P:
                    vidID = Resource.Raw.vid_move_obj_small_force_hx;
                    StillID = Resource.Drawable.vid_move_obj_small_force_hx;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_phonemove_p2p);
                    break;
                // VidSpaceSmallBravodex takes tap_set_first like the small phone clips. Every
                // Small Bravodex case after it, from Height to Volume3D, uses video_stabilier.
                case VideoItemEnum.VidSpaceSmallBravodex:
                    vidID = Resource.Raw.vid_move_space_small_info_v2;
                    StillID = Resource.Drawable.vid_move_space_small_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.tap_set_first);
                    break;
                case VideoItemEnum.VidHeightSmallBravodex:
                    vidID = Resource.Raw.vid_move_height_small_info_v2;
                    StillID = Resource.Drawable.vid_move_height_small_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.video_stabilier);
                    break;
                case VideoItemEnum.VidInclineSmallBravodex:
                    vidID = Resource.Raw.vid_move_incline_small_info_v2;
                    StillID = Resource.Drawable.vid_move_incline_small_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.video_stabilier);
                    break;
                case VideoItemEnum.VidAngleSmallBravodex:
                    vidID = Resource.Raw.vid_move_angle_small_info_v2;
                    StillID = Resource.Drawable.vid_move_angle_small_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.video_stabilier);
                    break;
                case VideoItemEnum.VidThicknessSmallBravodex:
                    vidID = Resource.Raw.vid_move_thickness_small_info_v2;
                    StillID = Resource.Drawable.vid_move_thickness_small_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.video_stabilier);
                    break;
                case VideoItemEnum.VidPiperunSmallBravodex:
                    vidID = Resource.Raw.vid_move_piperun_small_info_v2;
                    StillID = Resource.Drawable.vid_move_piperun_small_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.video_stabilier);
                    break;
                case VideoItemEnum.VidHLevelSmallBravodex:
                    vidID = Resource.Raw.vid_move_hlevel_small_info_v2;
                    StillID = Resource.Drawable.vid_move_hlevel_small_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.video_stabilier);
                    break;
                case VideoItemEnum.VidVLevelSmallBravodex:
                    vidID = Resource.Raw.vid_move_vlevel_small_info_v2;
                    StillID = Resource.Drawable.vid_move_vlevel_small_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.video_stabilier);
                    break;
                case VideoItemEnum.VidGradientSmallBravodex:
                    vidID = Resource.Raw.vid_move_gradient_small_info_v2;
                    StillID = Resource.Drawable.vid_move_gradient_small_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.video_stabilier);
                    break;
                case VideoItemEnum.VidHLevelDistSmallBravodex:
                    vidID = Resource.Raw.vid_move_hlevel_dist_small_info_v2;
                    StillID = Resource.Drawable.vid_move_hlevel_dist_small_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.video_stabilier);
                    break;
                case VideoItemEnum.VidVLevelDistSmallBravodex:
                    vidID = Resource.Raw.vid_move_vlevel_small_info_v2;
                    StillID = Resource.Drawable.vid_move_vlevel_small_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.video_stabilier);
                    break;
                case VideoItemEnum.VidArea2DSmallBravodex:
                    vidID = Resource.Raw.vid_move_area2d_small_info_v2;
                    StillID = Resource.Drawable.vid_move_area2d_small_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.video_stabilier);
                    break;
                // The volume clip's raw and drawable names lack the _info part the other Small
                // Bravodex cases carry; the ids are used as given.
                case VideoItemEnum.VidVolume3DSmallBravodex:
                    vidID = Resource.Raw.vid_move_volume3d_small_v2;
                    StillID = Resource.Drawable.vid_move_volume3d_small;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.video_stabilier);
                    break;

                // The E2E and P2P large cases name the same video, still and caption, so the
                // resulting items differ only in the which field.
                case VideoItemEnum.VidObjectLargeBravodexE2E:
                    vidID = Resource.Raw.vid_move_obj_large_info;
                    StillID = Resource.Drawable.vid_move_obj_large_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_move_tap).Replace("%1",GlobalItems.S.FlagUseBLE ? "8" : "4");
                    break;
                case VideoItemEnum.VidObjectLargeBravodexP2P:
                    vidID = Resource.Raw.vid_move_obj_large_info;
                    StillID = Resource.Drawable.vid_move_obj_large_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_move_tap).Replace("%1",GlobalItems.S.FlagUseBLE ? "8" : "4");
                    break;
                // VidSpaceLargeBravodex has its own video, vid_move_space_large_info_v2, and its
                // own still, unlike most large modes after it.
                case VideoItemEnum.VidSpaceLargeBravodex:
                    vidID = Resource.Raw.vid_move_space_large_info_v2;
                    StillID = Resource.Drawable.vid_move_space_large_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_move_tap).Replace("%1",GlobalItems.S.FlagUseBLE ? "8" : "4");
                    break;
                // Most large Bravodex modes share the height-large video and still. Only Object,
                // Space and Gradient have their own.
                case VideoItemEnum.VidHeightLargeBravodex:
                    // Each case names its resources directly instead of falling through to a
                    // shared case, so giving one of these modes its own clip means editing only
                    // that case.
                    vidID = Resource.Raw.vid_move_height_large_info_v2;
                    StillID = Resource.Drawable.vid_move_height_large_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_move_tap).Replace("%1",GlobalItems.S.FlagUseBLE ? "8" : "4");
                    break;
                case VideoItemEnum.VidInclineLargeBravodex:
                    vidID = Resource.Raw.vid_move_height_large_info_v2;
                    StillID = Resource.Drawable.vid_move_height_large_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_move_tap).Replace("%1",GlobalItems.S.FlagUseBLE ? "8" : "4");
                    break;
                case VideoItemEnum.VidAngleLargeBravodex:
                    vidID = Resource.Raw.vid_move_height_large_info_v2;
                    StillID = Resource.Drawable.vid_move_height_large_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_move_tap).Replace("%1",GlobalItems.S.FlagUseBLE ? "8" : "4");
                    break;
                case VideoItemEnum.VidThicknessLargeBravodex:
                    vidID = Resource.Raw.vid_move_height_large_info_v2;
                    StillID = Resource.Drawable.vid_move_height_large_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_move_tap).Replace("%1",GlobalItems.S.FlagUseBLE ? "8" : "4");
                    break;
                case VideoItemEnum.VidPiperunLargeBravodex:
                    vidID = Resource.Raw.vid_move_height_large_info_v2;
                    StillID = Resource.Drawable.vid_move_height_large_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_move_tap).Replace("%1",GlobalItems.S.FlagUseBLE ? "8" : "4");
                    break;
                case VideoItemEnum.VidHLevelLargeBravodex:
                    vidID = Resource.Raw.vid_move_height_large_info_v2;
                    StillID = Resource.Drawable.vid_move_height_large_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_move_tap).Replace("%1",GlobalItems.S.FlagUseBLE ? "8" : "4");
                    break;
                case VideoItemEnum.VidVLevelLargeBravodex:
                    vidID = Resource.Raw.vid_move_height_large_info_v2;
                    StillID = Resource.Drawable.vid_move_height_large_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_move_tap).Replace("%1",GlobalItems.S.FlagUseBLE ? "8" : "4");
                    break;
                case VideoItemEnum.VidGradientLargeBravodex:
                    vidID = Resource.Raw.vid_move_gradient_large_info_v2;
                    StillID = Resource.Drawable.vid_move_gradient_large_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_move_tap).Replace("%1",GlobalItems.S.FlagUseBLE ? "8" : "4");
                    break;
                case VideoItemEnum.VidHLevelDistLargeBravodex:
                    vidID = Resource.Raw.vid_move_height_large_info_v2;
                    StillID = Resource.Drawable.vid_move_height_large_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_move_tap).Replace("%1",GlobalItems.S.FlagUseBLE ? "8" : "4");
                    break;
                case VideoItemEnum.VidVLevelDistLargeBravodex:
                    vidID = Resource.Raw.vid_move_height_large_info_v2;
                    StillID = Resource.Drawable.vid_move_height_large_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_move_tap).Replace("%1",GlobalItems.S.FlagUseBLE ? "8" : "4");
                    break;
                case VideoItemEnum.VidArea2DLargeBravodex:
                    vidID = Resource.Raw.vid_move_height_large_info_v2;
                    StillID = Resource.Drawable.vid_move_height_large_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_move_tap).Replace("%1",GlobalItems.S.FlagUseBLE ? "8" : "4");
                    break;
                case VideoItemEnum.VidVolume3DLargeBravodex:
                    vidID = Resource.Raw.vid_move_height_large_info_v2;
                    StillID = Resource.Drawable.vid_move_height_large_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.vids_move_tap).Replace("%1",GlobalItems.S.FlagUseBLE ? "8" : "4");
                    break;

                // Calibration uses the calibrate_device caption and a 640x360 frame, and leaves
                // LoopVideo false.
                case VideoItemEnum.Calibration:
                    vidID = Resource.Raw.vid_move_calibrations;
                    StillID = Resource.Drawable.vid_calibration;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    width = 640; height = 360; ratio = (float)width/(float)height;
                    text = context.GetString(Resource.String.calibrate_device);
                    break;

                case VideoItemEnum.WakeupBravodex:
                    vidID = Resource.Raw.vid_wakeup;
                    StillID = Resource.Drawable.vid_wakeup_info;
                    uri = Uri.Parse("android.resource://" + context.PackageName + "/" + vidID.ToString());
                    // This is the only clip with a 568x320 frame. Its ratio, 568f/320f = 1.775, is
                    // close to but not equal to the 640x360 clips' 1.7778, so a view sized from
                    // ratio comes out slightly different.
                    width = 568; height = 320; ratio = (float)width/(float)height;
                    // The caption is a single resource string with no substitution, so it does not
                    // depend on FlagUseBLE.
                    text = context.GetString(Resource.String.bravodex_wakeup_text);
                    break;
            }
        }
    }
}
