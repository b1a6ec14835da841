/*
 * Shows the measurement-mode settings as a scrolling list of collapsible cards and keeps them in
 * step with the shared settings object GlobalItems.S. OnResume copies the stored values into the
 * widgets through UpdateSettingsDisplay and opens the card for the current
 * GlobalItems.BravodexMode. OnPause copies the widget state back, so widget edits reach
 * GlobalItems.S only at pause, and both steps are skipped while GlobalItems.S is null.
 * ChangeExpand owns the open or closed state of the twelve cards, keyed by an index from 0 to 11.
 * Some controls are linked: the circle and arc confidence boxes mirror each other, the polygon and
 * 3D-points dimension-label groups mirror each other, and closing the polygon path forces its
 * last-leg switch on, while the flight-points dialog writes to GlobalItems.S directly when
 * confirmed.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Content;
using Android.Preferences;
using Android.Widget;
using System;
using Android.Support.Transitions;
using Bravodex.Classes;
using v7 = Android.Support.V7.App;

namespace Bravodex.Activities
{
	[Activity(Label = "ActivityMMO")]
	public class ActivityMMO : AppCompatActivity
	{
        /// <summary>
        /// Scroll container; ChangeExpand asks it to bring a card into view when that card opens.
        /// </summary>
        ScrollView mSV;

        /// <summary>
        /// Each card is both the frame around one mode's settings and the click target that opens
        /// or closes that content through ChangeExpand.
        /// </summary>
        Android.Support.V7.Widget.CardView mCV_ObjectMode;
        RadioGroup mRG_ObjectMode;

        Android.Support.V7.Widget.CardView mCV_SpaceMode;
        RadioGroup mRG_SpaceMode;

        Android.Support.V7.Widget.CardView mCV_Area2D;
        Switch mSW_Auto2DA;

        Android.Support.V7.Widget.CardView mCV_Volume3D;
        Switch mSW_Auto3DV;

        Android.Support.V7.Widget.CardView mCV_DigitalLevelMode;
        RadioGroup mRG_DigitalLevel;

        Android.Support.V7.Widget.CardView mCV_CircleMode;
        RadioGroup mRG_CircleMode;
        CheckBox mCB_CircleShowConfidence;

        Android.Support.V7.Widget.CardView mCV_ArcMode;
        RadioGroup mRG_ArcMode;
        CheckBox mCB_ArcShowConfidence;

        Android.Support.V7.Widget.CardView mCV_Points3D;
        Switch mSW_P3DClosePath;
        Switch mSW_P3DShowLastLeg;
        Switch mSW_P3DShowError;
        RadioGroup mRG_P3DDimsLabels;

        Android.Support.V7.Widget.CardView mCV_Polygon;
        Switch mSW_PolygonClosePath;
        Switch mSW_PolygonShowLastLeg;
        RadioGroup mRG_PolygonDimsLabels;

        Android.Support.V7.Widget.CardView mCV_IrregularShape;
        RadioGroup mRG_ISMode;
        RadioGroup mRG_ISOutput;
        Button mB_ISFP;

        Android.Support.V7.Widget.CardView mCV_IrrCurve;
        Button mB_ICFP;

        Android.Support.V7.Widget.CardView mCV_3DTraj;
        Switch mSW_Traj3DClosePath;
        Button mB_Traj3DFP;

        /// <summary>
        /// Expander glyphs on the card headers: ChangeExpand sets each one to "-" while its card's
        /// content is visible and "+" while it is hidden.
        /// </summary>
        TextView mTV_ExpandObject, mTV_ExpandSpace, mTV_Expand2DA, mTV_Expand3DV, mTV_ExpandCircle, mTV_ExpandDigitalLevel, mTV_ExpandArc, mTV_Expand3DP, mTV_ExpandPolygon, mTV_ExpandIS, mTV_ExpandIC, mTV_Expand3DT;

        /// <summary>
        /// Each flag records whether the content layout declared after it is open; a flag and its
        /// layout are selected by the same ChangeExpand index, for example Object is 0 and IC is
        /// 11.
        /// </summary>
        bool mExpandedObject;
        LinearLayout mLL_ContentObject;
        bool mExpandedSpace;
        LinearLayout mLL_ContentSpace;
        bool mExpanded2DA;
        LinearLayout mLL_Content2DA;
        bool mExpanded3DV;
        LinearLayout mLL_Content3DV;
        bool mExpandedDigitalLevel;
        LinearLayout mLL_ContentDigitalLevel;
        bool mExpandedCircle;
        LinearLayout mLL_ContentCircle;
        bool mExpandedArc;
        LinearLayout mLL_ContentArc;
        bool mExpanded3DP;
        LinearLayout mLL_Content3DP;
        bool mExpandedPolygon;
        LinearLayout mLL_ContentPolygon;
        bool mExpandedIS;
        LinearLayout mLL_ContentIS;
        bool mExpandedIC;
        LinearLayout mLL_ContentIC;
        bool mExpanded3DT;
        LinearLayout mLL_Content3DT;

        /// <summary>
        /// Looks up every widget once, wires the handlers, then collapses all cards. It reads
        /// nothing from GlobalItems.S, because OnResume does that each time the screen comes back.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.layout_MMO);
			UtilityClass.AddNavBar(this, GetString(Resource.String.MenuMMO), true);

            mSV = FindViewById<ScrollView>(Resource.Id.SV_MMO);

            mCV_ObjectMode = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_ObjectMode);
            mRG_ObjectMode = FindViewById<RadioGroup>(Resource.Id.RB_ObjectMode);

            mCV_SpaceMode = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_SpaceMode);
            mRG_SpaceMode = FindViewById<RadioGroup>(Resource.Id.RB_SpaceMode);

            mCV_Area2D = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_Area);
            mSW_Auto2DA = FindViewById<Switch>(Resource.Id.SW_Auto2DA);

            mCV_Volume3D = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_Volume);
            mSW_Auto3DV = FindViewById<Switch>(Resource.Id.SW_Auto3DV);

            mCV_DigitalLevelMode = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_DigitalLevel);
            mRG_DigitalLevel = FindViewById<RadioGroup>(Resource.Id.RB_DigitalLevel);

            mCV_CircleMode = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_CircleMode);
            mRG_CircleMode = FindViewById<RadioGroup>(Resource.Id.RB_CircleMode);
            mCB_CircleShowConfidence = FindViewById<CheckBox>(Resource.Id.CB_CircleShowConfidence);
            // Each confidence box copies its state to the other, so checking either one checks
            // both.
            mCB_CircleShowConfidence.CheckedChange += MCB_CircleShowConfidence_CheckedChange;

            mCV_ArcMode = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_ArcMode);
            mRG_ArcMode = FindViewById<RadioGroup>(Resource.Id.RB_ArcMode);
            mCB_ArcShowConfidence = FindViewById<CheckBox>(Resource.Id.CB_ArcShowConfidence);
            mCB_ArcShowConfidence.CheckedChange += MCB_ArcShowConfidence_CheckedChange;

            mCV_Points3D = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_Points3D);
            mSW_P3DClosePath = FindViewById<Switch>(Resource.Id.SW_P3DClosePath);
            mSW_P3DShowLastLeg = FindViewById<Switch>(Resource.Id.SW_P3DShowLastLeg);
            mSW_P3DShowError = FindViewById<Switch>(Resource.Id.SW_P3DShowError);
            mRG_P3DDimsLabels = FindViewById<RadioGroup>(Resource.Id.RB_P3DDimsLabels);
            // The 3D-points and polygon dimension-label groups share one handler that copies a
            // choice across to the other group.
            mRG_P3DDimsLabels.CheckedChange += MRG_DimsLabels_CheckedChange;

            mCV_Polygon = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_PolygonMode);
            mSW_PolygonClosePath = FindViewById<Switch>(Resource.Id.SW_PolygonClosePath);
            // Closing the polygon path locks its last-leg switch on; see
            // MSW_PolygonClosePath_CheckedChange.
            mSW_PolygonClosePath.CheckedChange += MSW_PolygonClosePath_CheckedChange;
            mSW_PolygonShowLastLeg = FindViewById<Switch>(Resource.Id.SW_PolygonShowLastLeg);
            mRG_PolygonDimsLabels = FindViewById<RadioGroup>(Resource.Id.RB_PolygonDimsLabels);
            mRG_PolygonDimsLabels.CheckedChange += MRG_DimsLabels_CheckedChange;

            mCV_IrregularShape = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_IrregularShape);
            mRG_ISMode = FindViewById<RadioGroup>(Resource.Id.RB_ISMode);
            mRG_ISOutput = FindViewById<RadioGroup>(Resource.Id.RB_ISOutput);
            mB_ISFP = FindViewById<Button>(Resource.Id.B_ISFP);

            mCV_IrrCurve = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_IrregularCurve);
            mB_ICFP = FindViewById<Button>(Resource.Id.B_ICFP);

            mCV_3DTraj = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_3DTraj);
            mSW_Traj3DClosePath = FindViewById<Switch>(Resource.Id.SW_Traj3DClosePath);
            mB_Traj3DFP = FindViewById<Button>(Resource.Id.B_Traj3DFP);

            mTV_ExpandObject = FindViewById<TextView>(Resource.Id.TV_SummaryExpanderObject);
            mLL_ContentObject = FindViewById<LinearLayout>(Resource.Id.LL_SummaryOverviewObject);
            // Tapping a card toggles it by passing the negation of its current flag; these numbers
            // must match the cases in ChangeExpand and ShowRelevantSettings.
            mCV_ObjectMode.Click += (s, e) => { ChangeExpand(0, !mExpandedObject); };
            mTV_ExpandSpace = FindViewById<TextView>(Resource.Id.TV_SummaryExpanderSpace);
            mLL_ContentSpace = FindViewById<LinearLayout>(Resource.Id.LL_SummaryOverviewSpace);
            mCV_SpaceMode.Click += (s, e) => { ChangeExpand(1, !mExpandedSpace); };

            mTV_ExpandDigitalLevel = FindViewById<TextView>(Resource.Id.TV_SummaryExpanderDigitalLevel);
            mLL_ContentDigitalLevel = FindViewById<LinearLayout>(Resource.Id.LL_SummaryOverviewDigitalLevel);
            mCV_DigitalLevelMode.Click += (s, e) => { ChangeExpand(9, !mExpandedDigitalLevel); };
            mTV_Expand2DA = FindViewById<TextView>(Resource.Id.TV_SummaryExpander2DA);
            mLL_Content2DA = FindViewById<LinearLayout>(Resource.Id.LL_SummaryOverview2DA);
            mCV_Area2D.Click += (s, e) => { ChangeExpand(2, !mExpanded2DA); };
            mTV_Expand3DV = FindViewById<TextView>(Resource.Id.TV_SummaryExpander3DV);
            mLL_Content3DV = FindViewById<LinearLayout>(Resource.Id.LL_SummaryOverview3DV);
            mCV_Volume3D.Click += (s, e) => { ChangeExpand(3, !mExpanded3DV); };
            mTV_ExpandCircle = FindViewById<TextView>(Resource.Id.TV_SummaryExpanderCircle);
            mLL_ContentCircle = FindViewById<LinearLayout>(Resource.Id.LL_SummaryOverviewCircle);
            mCV_CircleMode.Click += (s, e) => { ChangeExpand(4, !mExpandedCircle); };
            mTV_ExpandArc = FindViewById<TextView>(Resource.Id.TV_SummaryExpanderArc);
            mLL_ContentArc = FindViewById<LinearLayout>(Resource.Id.LL_SummaryOverviewArc);
            mCV_ArcMode.Click += (s, e) => { ChangeExpand(5, !mExpandedArc); };
            mTV_Expand3DP = FindViewById<TextView>(Resource.Id.TV_SummaryExpander3DP);
            mLL_Content3DP = FindViewById<LinearLayout>(Resource.Id.LL_SummaryOverview3DP);
            mCV_Points3D.Click += (s, e) => { ChangeExpand(6, !mExpanded3DP); };

            mTV_ExpandPolygon = FindViewById<TextView>(Resource.Id.TV_SummaryExpanderPolygon);
            mLL_ContentPolygon = FindViewById<LinearLayout>(Resource.Id.LL_SummaryOverviewPolygon);
            mCV_Polygon.Click += (s, e) => { ChangeExpand(10, !mExpandedPolygon); };
            mTV_ExpandIS = FindViewById<TextView>(Resource.Id.TV_SummaryExpanderIS);
            mLL_ContentIS = FindViewById<LinearLayout>(Resource.Id.LL_SummaryOverviewIS);
            mCV_IrregularShape.Click += (s, e) => { ChangeExpand(7, !mExpandedIS); };
            mTV_ExpandIC = FindViewById<TextView>(Resource.Id.TV_SummaryExpanderIC);
            mLL_ContentIC = FindViewById<LinearLayout>(Resource.Id.LL_SummaryOverviewIC);
            mCV_IrrCurve.Click += (s, e) => { ChangeExpand(11, !mExpandedIC); };
            mTV_Expand3DT = FindViewById<TextView>(Resource.Id.TV_SummaryExpander3DT);
            mLL_Content3DT = FindViewById<LinearLayout>(Resource.Id.LL_SummaryOverview3DT);
            mCV_3DTraj.Click += (s, e) => { ChangeExpand(8, !mExpanded3DT); };

            // All three flight-point buttons open the same dialog and edit the same
            // FlightPointsMode, FPDistance and FPTime values.
            mB_ISFP.Click += MB_ISFP_Click;
            mB_ICFP.Click += MB_ICFP_Click;
            mB_Traj3DFP.Click += MB_Traj3DFP_Click;

            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_HelpObject).Click += Cv_Click;
            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_HelpSpace).Click += Cv_Click;
            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_HelpDigitalLevel).Click += Cv_Click;
            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_HelpArc).Click += Cv_Click;
            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_HelpIrregularCurve).Click += Cv_Click;
            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_HelpArea2D).Click += Cv_Click;
            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_HelpVolume3D).Click += Cv_Click;
            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_HelpCircle).Click += Cv_Click;
            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_HelpPoints3D).Click += Cv_Click;
            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_Help3DTraj).Click += Cv_Click;
            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_HelpIS).Click += Cv_Click;
            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_HelpPolygonMode).Click += Cv_Click;
            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_HelpP3DShowLastLeg).Click += Cv_Click;
            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_HelpP3DShowError).Click += Cv_Click;
            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_HelpP3DDimsLabels).Click += Cv_Click;
            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_HelpISOutput).Click += Cv_Click;
            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_HelpPolygonShowLastLeg).Click += Cv_Click;
            FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.CV_HelpPolygonDimsLabels).Click += Cv_Click;

            // Collapse every card so that each flag, content visibility and "+" glyph agree from
            // the start, whatever the layout file declares; OnResume then opens the card for the
            // current mode.
            ChangeExpand(0, false);
            ChangeExpand(1, false);
            ChangeExpand(2, false);
            ChangeExpand(3, false);
            ChangeExpand(4, false);
            ChangeExpand(5, false);
            ChangeExpand(6, false);
            ChangeExpand(7, false);
            ChangeExpand(8, false);
            ChangeExpand(9, false);
            ChangeExpand(10, false);
            ChangeExpand(11, false);

            // Tapping a setting's label text flips its switch. Assigning Checked raises the
            // switch's CheckedChange just as a direct tap would, so the polygon close-path label
            // also runs the last-leg lock.
            FindViewById<TextView>(Resource.Id.TV_SummarySettingP3DClosePath).Click += delegate {
                mSW_P3DClosePath.Checked = !mSW_P3DClosePath.Checked;
            };
            FindViewById<TextView>(Resource.Id.TV_SummarySettingP3DShowLastLeg).Click += delegate {
                mSW_P3DShowLastLeg.Checked = !mSW_P3DShowLastLeg.Checked;
            };
            FindViewById<TextView>(Resource.Id.TV_SummarySettingP3DShowError).Click += delegate {
                mSW_P3DShowError.Checked = !mSW_P3DShowError.Checked;
            };
            FindViewById<TextView>(Resource.Id.TV_SummarySettingPolygonClosePath).Click += delegate {
                mSW_PolygonClosePath.Checked = !mSW_PolygonClosePath.Checked;
            };
            FindViewById<TextView>(Resource.Id.TV_SummarySettingPolygonShowLastLeg).Click += delegate {
                mSW_PolygonShowLastLeg.Checked = !mSW_PolygonShowLastLeg.Checked;
            };
            FindViewById<TextView>(Resource.Id.TV_SummarySettingT3DClosePath).Click += delegate {
                mSW_Traj3DClosePath.Checked = !mSW_Traj3DClosePath.Checked;
            };
        }

		/// <summary>
		/// While close path is on, the last-leg switch is forced on and disabled. Turning close
		/// path off only re-enables the switch and leaves it checked, so the user has to clear it
		/// by hand.
		/// </summary>
		private void MSW_PolygonClosePath_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			if(e.IsChecked)
			{
				mSW_PolygonShowLastLeg.Checked = true;
				mSW_PolygonShowLastLeg.Enabled = false;
			}
			else
			{
				mSW_PolygonShowLastLeg.Enabled = true;
			}
		}

		/// <summary>
		/// Mirrors a dimension-label choice from one group into the other, mapping each 3D-points
		/// id to the polygon id with the same meaning and back. For example, picking
		/// RB_DimsLabelsDist checks RB_PolygonDimsLabelsDist, and then the handler is attached to
		/// both groups again.
		/// </summary>
		private void MRG_DimsLabels_CheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e)
		{
			// Detach from both groups first. Otherwise the Check on the other group would re-enter
			// this handler, which would then Check the first group again.
			mRG_PolygonDimsLabels.CheckedChange -= MRG_DimsLabels_CheckedChange;
			mRG_P3DDimsLabels.CheckedChange -= MRG_DimsLabels_CheckedChange;

			// An id of -1, raised when a group is cleared, matches no case and copies nothing.
			switch (e.CheckedId)
			{
				case Resource.Id.RB_DimsLabelsNone:
					mRG_PolygonDimsLabels.Check(Resource.Id.RB_PolygonDimsLabelsNone);
					break;

				case Resource.Id.RB_DimsLabelsDist:
					mRG_PolygonDimsLabels.Check(Resource.Id.RB_PolygonDimsLabelsDist);
					break;

				case Resource.Id.RB_DimsLabelsLabels:
					mRG_PolygonDimsLabels.Check(Resource.Id.RB_PolygonDimsLabelsLabels);
					break;

				case Resource.Id.RB_PolygonDimsLabelsNone:
					mRG_P3DDimsLabels.Check(Resource.Id.RB_DimsLabelsNone);
					break;

				case Resource.Id.RB_PolygonDimsLabelsDist:
					mRG_P3DDimsLabels.Check(Resource.Id.RB_DimsLabelsDist);
					break;

				case Resource.Id.RB_PolygonDimsLabelsLabels:
					mRG_P3DDimsLabels.Check(Resource.Id.RB_DimsLabelsLabels);
					break;

			}

			mRG_PolygonDimsLabels.CheckedChange += MRG_DimsLabels_CheckedChange;
			mRG_P3DDimsLabels.CheckedChange += MRG_DimsLabels_CheckedChange;
		}

		/// <summary>
		/// Only the action-bar Home item is handled: it finishes this activity, which runs OnPause
		/// and so saves the settings. Other items return false and are not consumed.
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			var result = false;

			// Menu Bar Home - Back is Actually Previous Activity
			if (item.ItemId == Android.Resource.Id.Home)
			{
				Finish();
				result = true;
			}

			return result;
		}

		/// <summary>
		/// Reloads the widgets from GlobalItems.S each time the activity comes forward. If the
		/// settings object does not exist yet, StartupPrep is called instead and the widgets keep
		/// whatever state they had.
		/// </summary>
		protected override void OnResume()
		{
			base.OnResume();

			if (GlobalItems.S == null)
			{
				UtilityClass.StartupPrep(this);
			}
			else
			{
				// Card visibility is set here rather than in OnCreate, so it is reapplied on every
				// resume. The 3D-points card is shown, and the digital level, 3D trajectory,
				// irregular shape and irregular curve cards are removed from the layout.
				mCV_Points3D.Visibility = ViewStates.Visible;
				mCV_DigitalLevelMode.Visibility = ViewStates.Gone;
				mCV_3DTraj.Visibility = ViewStates.Gone;
				mCV_IrregularShape.Visibility = ViewStates.Gone;
				mCV_IrrCurve.Visibility = ViewStates.Gone;

				// Values are loaded before the mode's card is opened. ShowRelevantSettings only
				// opens a card and never closes one, so cards the user opened earlier stay open.
				UpdateSettingsDisplay();
				ShowRelevantSettings();
			}

		}

		/// <summary>
		/// Writes each widget back into GlobalItems.S, the reverse of UpdateSettingsDisplay;
		/// nothing is saved while GlobalItems.S is null.
		/// </summary>
		protected override void OnPause()
		{
			base.OnPause();

			if (GlobalItems.S != null)
			{
				// Two-choice groups become booleans that are true only when the point-to-point
				// button is checked, and false for the other button or for no selection.
				GlobalItems.S.FlagObjPoint2Point = (mRG_ObjectMode.CheckedRadioButtonId == Resource.Id.RB_ObjectP2P);
				GlobalItems.S.FlagSpaceP2P = (mRG_SpaceMode.CheckedRadioButtonId == Resource.Id.RB_SpaceP2P);

				GlobalItems.S.FlagAuto2DA = mSW_Auto2DA.Checked;
				GlobalItems.S.FlagAuto3DV = mSW_Auto3DV.Checked;

				var circleMode = mRG_CircleMode.CheckedRadioButtonId;

				// Maps the checked circle button to a code from 0 to 3 (3-point, 4-point, 5-point,
				// fit), the same codes UpdateSettingsDisplay reads. With no button checked the id
				// is -1, no case matches, and CircleResultMode keeps its previous value.
				switch (circleMode)
				{
					case Resource.Id.RB_CircleMode3Point:
						GlobalItems.S.CircleResultMode = 0;
						break;
					case Resource.Id.RB_CircleMode4Point:
						GlobalItems.S.CircleResultMode = 1;
						break;
					case Resource.Id.RB_CircleMode5Point:
						GlobalItems.S.CircleResultMode = 2;
						break;
					case Resource.Id.RB_CircleModeFit:
						GlobalItems.S.CircleResultMode = 3;
						break;
				}

				// One flag serves both shapes; reading the circle box is enough because the two
				// boxes are kept equal.
				GlobalItems.S.FlagShowConfidence = mCB_CircleShowConfidence.Checked;

				// Arc buttons map to codes 0 to 4. As with the circle, an unmatched id leaves
				// ArcResultMode unchanged.
				switch (mRG_ArcMode.CheckedRadioButtonId)
				{
					case Resource.Id.RB_ArcMode3Point:
						GlobalItems.S.ArcResultMode = 0;
						break;
					case Resource.Id.RB_ArcMode4Point:
						GlobalItems.S.ArcResultMode = 1;
						break;
					case Resource.Id.RB_ArcMode5Point:
						GlobalItems.S.ArcResultMode = 2;
						break;
					case Resource.Id.RB_ArcModeMOP_ARC_MODE_I:
						GlobalItems.S.ArcResultMode = 3;
						break;
					case Resource.Id.RB_ArcModeMOP_ARC_MODE_II:
						GlobalItems.S.ArcResultMode = 4;
						break;
				}

				GlobalItems.S.Flag3DPointsClosePathEnds = mSW_P3DClosePath.Checked;
				GlobalItems.S.Flag3DPointsLastLeg = mSW_P3DShowLastLeg.Checked;
				GlobalItems.S.Flag3DPointsShowError = mSW_P3DShowError.Checked;

				// Only the 3D-points group is read, because the polygon group mirrors it. The
				// stored codes are None 0, Distance 1 and Labels 2, the codes
				// UpdateSettingsDisplay expects; the case order here differs.
				switch (mRG_P3DDimsLabels.CheckedRadioButtonId)
				{
					case Resource.Id.RB_DimsLabelsDist:
						GlobalItems.S.PrintDimensionsOrLabels = 1;
						break;
					case Resource.Id.RB_DimsLabelsNone:
						GlobalItems.S.PrintDimensionsOrLabels = 0;
						break;
					case Resource.Id.RB_DimsLabelsLabels:
						GlobalItems.S.PrintDimensionsOrLabels = 2;
						break;
				}

				GlobalItems.S.Flag3DTrajClosePathEnds = mSW_Traj3DClosePath.Checked;

				// Any choice other than continuous, including no selection, stores 0. The
				// irregular shape output and digital level groups below follow the same pattern.
				if (mRG_ISMode.CheckedRadioButtonId == Resource.Id.RB_ISModeContinuous)
				{
					GlobalItems.S.IrregularShapeMode = 1;
				}
				else
				{
					GlobalItems.S.IrregularShapeMode = 0;
				}

				if (mRG_ISOutput.CheckedRadioButtonId == Resource.Id.RB_ISModeMerged)
				{
					GlobalItems.S.IrregularShapeOutput = 1;
				}
				else
				{
					GlobalItems.S.IrregularShapeOutput = 0;
				}

				GlobalItems.S.FlagPolygonClosePathEnds = mSW_PolygonClosePath.Checked;
				GlobalItems.S.FlagPolygonLastLeg = mSW_PolygonShowLastLeg.Checked;

				if (mRG_DigitalLevel.CheckedRadioButtonId == Resource.Id.RB_DigitalLevelIndisMasl)
				{
					GlobalItems.S.DigitalLevelMode = 1;
				}
				else
				{
					GlobalItems.S.DigitalLevelMode = 0;
				}
			}
		}

		/// <summary>
		/// Copies this box into the circle box. The circle box's handler then writes the same value
		/// back to this box, which already holds it, so no further event is raised and the exchange
		/// stops after one round.
		/// </summary>
		private void MCB_ArcShowConfidence_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			mCB_CircleShowConfidence.Checked = e.IsChecked;
		}

		/// <summary>
		/// Counterpart of the arc handler; together they make the two boxes behave as the single
		/// FlagShowConfidence setting.
		/// </summary>
		private void MCB_CircleShowConfidence_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			mCB_ArcShowConfidence.Checked = e.IsChecked;
		}

		void Cv_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Opens (state true) or closes the card selected by item 0 to 11 and records the new state
		/// in that card's flag. The delayed transition starts before the visibility change so the
		/// framework can compare the layouts before and after and fade the content over 500 ms.
		/// Targeting only the content layout stops the rest of the card from animating. An item
		/// outside 0 to 11 changes nothing.
		/// </summary>
		private void ChangeExpand(int item, bool state)
		{
			var transition = new Fade();
			transition.SetDuration(500);
			switch(item)
			{
				case 0:
					mExpandedObject = state;
					transition.AddTarget(mLL_ContentObject.Id);
					TransitionManager.BeginDelayedTransition(mCV_ObjectMode, transition);
					if (mExpandedObject)
					{
						mLL_ContentObject.Visibility = ViewStates.Visible;
						mTV_ExpandObject.Text = "-";
                        // Requesting focus for the card through the scroll view scrolls the newly
                        // opened card into view.
                        mSV.RequestChildFocus(mCV_ObjectMode, mCV_ObjectMode);
                    }
                    else
					{
						// Gone rather than Invisible, so a closed card takes no room in the list.
						mLL_ContentObject.Visibility = ViewStates.Gone;
						mTV_ExpandObject.Text = "+";
					}
					break;

				case 1:
					mExpandedSpace = state;
					transition.AddTarget(mLL_ContentSpace.Id);
					TransitionManager.BeginDelayedTransition(mCV_SpaceMode, transition);
					if (mExpandedSpace)
					{
						mLL_ContentSpace.Visibility = ViewStates.Visible;
						mTV_ExpandSpace.Text = "-";
                        mSV.RequestChildFocus(mCV_SpaceMode, mCV_SpaceMode);
                    }
                    else
					{
						mLL_ContentSpace.Visibility = ViewStates.Gone;
						mTV_ExpandSpace.Text = "+";
					}
					break;

				case 2:
					mExpanded2DA = state;
					transition.AddTarget(mLL_Content2DA.Id);
					TransitionManager.BeginDelayedTransition(mCV_Area2D, transition);
					if (mExpanded2DA)
					{
						mLL_Content2DA.Visibility = ViewStates.Visible;
						mTV_Expand2DA.Text = "-";
                        mSV.RequestChildFocus(mCV_Area2D, mCV_Area2D);
                    }
                    else
					{
						mLL_Content2DA.Visibility = ViewStates.Gone;
						mTV_Expand2DA.Text = "+";
					}
					break;

				case 3:
					mExpanded3DV = state;
					transition.AddTarget(mLL_Content3DV.Id);
					TransitionManager.BeginDelayedTransition(mCV_Volume3D, transition);
					if (mExpanded3DV)
					{
						mLL_Content3DV.Visibility = ViewStates.Visible;
						mTV_Expand3DV.Text = "-";
                        mSV.RequestChildFocus(mCV_Volume3D, mCV_Volume3D);
                    }
                    else
					{
						mLL_Content3DV.Visibility = ViewStates.Gone;
						mTV_Expand3DV.Text = "+";
					}
					break;

				case 4:
					mExpandedCircle = state;
					transition.AddTarget(mLL_ContentCircle.Id);
					TransitionManager.BeginDelayedTransition(mCV_CircleMode, transition);
					if (mExpandedCircle)
					{
						mLL_ContentCircle.Visibility = ViewStates.Visible;
						mTV_ExpandCircle.Text = "-";
                        mSV.RequestChildFocus(mCV_CircleMode, mCV_CircleMode);
                    }
                    else
					{
						mLL_ContentCircle.Visibility = ViewStates.Gone;
						mTV_ExpandCircle.Text = "+";
					}
					break;

				case 5:
					mExpandedArc = state;
					transition.AddTarget(mLL_ContentArc.Id);
					TransitionManager.BeginDelayedTransition(mCV_ArcMode, transition);
					if (mExpandedArc)
					{
						mLL_ContentArc.Visibility = ViewStates.Visible;
						mTV_ExpandArc.Text = "-";
                        mSV.RequestChildFocus(mCV_ArcMode, mCV_ArcMode);
                    }
                    else
					{
						mLL_ContentArc.Visibility = ViewStates.Gone;
						mTV_ExpandArc.Text = "+";
					}
					break;

				case 6:
					mExpanded3DP = state;
					transition.AddTarget(mLL_Content3DP.Id);
					TransitionManager.BeginDelayedTransition(mCV_Points3D, transition);
					if (mExpanded3DP)
					{
						mLL_Content3DP.Visibility = ViewStates.Visible;
						mTV_Expand3DP.Text = "-";
                        mSV.RequestChildFocus(mCV_Points3D, mCV_Points3D);
                    }
                    else
					{
						mLL_Content3DP.Visibility = ViewStates.Gone;
						mTV_Expand3DP.Text = "+";
					}
					break;

				case 7:
					mExpandedIS = state;
					transition.AddTarget(mLL_ContentIS.Id);
					TransitionManager.BeginDelayedTransition(mCV_IrregularShape, transition);
					if (mExpandedIS)
					{
						mLL_ContentIS.Visibility = ViewStates.Visible;
						mTV_ExpandIS.Text = "-";
                        mSV.RequestChildFocus(mCV_IrregularShape, mCV_IrregularShape);
                    }
                    else
					{
						mLL_ContentIS.Visibility = ViewStates.Gone;
						mTV_ExpandIS.Text = "+";
					}
					break;

				case 8:
					mExpanded3DT = state;
					transition.AddTarget(mLL_Content3DT.Id);
					TransitionManager.BeginDelayedTransition(mCV_3DTraj, transition);
					if (mExpanded3DT)
					{
						mLL_Content3DT.Visibility = ViewStates.Visible;
						mTV_Expand3DT.Text = "-";
                        mSV.RequestChildFocus(mCV_3DTraj, mCV_3DTraj);
                    }
                    else
					{
						mLL_Content3DT.Visibility = ViewStates.Gone;
						mTV_Expand3DT.Text = "+";
					}
					break;

				case 9:
					mExpandedDigitalLevel = state;
					transition.AddTarget(mLL_ContentDigitalLevel.Id);
					TransitionManager.BeginDelayedTransition(mCV_DigitalLevelMode, transition);
					if (mExpandedDigitalLevel)
					{
						mLL_ContentDigitalLevel.Visibility = ViewStates.Visible;
						mTV_ExpandDigitalLevel.Text = "-";
                        mSV.RequestChildFocus(mCV_DigitalLevelMode, mCV_DigitalLevelMode);
                    }
                    else
					{
						mLL_ContentDigitalLevel.Visibility = ViewStates.Gone;
						mTV_ExpandDigitalLevel.Text = "+";
					}
					break;

				case 10:
					mExpandedPolygon = state;
					transition.AddTarget(mLL_ContentPolygon.Id);
					TransitionManager.BeginDelayedTransition(mCV_Polygon, transition);
					if (mExpandedPolygon)
					{
						mLL_ContentPolygon.Visibility = ViewStates.Visible;
						mTV_ExpandPolygon.Text = "-";
                        mSV.RequestChildFocus(mCV_Polygon, mCV_Polygon);
                    }
                    else
					{
						mLL_ContentPolygon.Visibility = ViewStates.Gone;
						mTV_ExpandPolygon.Text = "+";
					}
					break;

				case 11:
					mExpandedIC = state;
					transition.AddTarget(mLL_ContentIC.Id);
					TransitionManager.BeginDelayedTransition(mCV_IrrCurve, transition);
					if (mExpandedIC)
					{
						mLL_ContentIC.Visibility = ViewStates.Visible;
						mTV_ExpandIC.Text = "-";
                        mSV.RequestChildFocus(mCV_IrrCurve, mCV_IrrCurve);
                    }
                    else
					{
						mLL_ContentIC.Visibility = ViewStates.Gone;
						mTV_ExpandIC.Text = "+";
					}
					break;
			}
		}

		/// <summary>
		/// Opens the card for the active GlobalItems.BravodexMode. For example, Polygon opens card
		/// 10 and Traj3D opens card 8; a mode with no case opens nothing.
		/// </summary>
		private void ShowRelevantSettings()
		{
			switch(GlobalItems.BravodexMode)
			{
				case SyraVel.BravodexModes.PointToPoint:
					ChangeExpand(0, true);
					break;

				case SyraVel.BravodexModes.Area:
					ChangeExpand(1, true);
					break;

				case SyraVel.BravodexModes.Area2D:
					ChangeExpand(2, true);
					break;

				case SyraVel.BravodexModes.Volume3D:
					ChangeExpand(3, true);
					break;

				case SyraVel.BravodexModes.Circle:
					ChangeExpand(4, true);
					break;

				case SyraVel.BravodexModes.Arc:
					ChangeExpand(5, true);
					break;

				case SyraVel.BravodexModes.Points3D:
					ChangeExpand(6, true);
					break;

				case SyraVel.BravodexModes.DigitalLevel:
					ChangeExpand(9, true);
					break;

				case SyraVel.BravodexModes.IrregularShape:
					ChangeExpand(7, true);
					break;

				case SyraVel.BravodexModes.Polygon:
					ChangeExpand(10, true);
					break;

				case SyraVel.BravodexModes.IrregularCurve:
					ChangeExpand(11, true);
					break;

				case SyraVel.BravodexModes.Traj3D:
					ChangeExpand(8, true);
					break;
			}
		}

		/// <summary>
		/// Builds a dialog that edits the flight-points settings in GlobalItems.S, which must not
		/// be null. FlightPointsMode 0 selects distance and 1 selects time; the field for the
		/// unselected mode is disabled but is still shown and still saved. Nothing is written until
		/// Continue is pressed, and Cancel drops the edits.
		/// </summary>
		private void ShowFlightPointsOptions()
		{
			var builder = new v7.AlertDialog.Builder(this);
			builder.SetTitle(Resource.String.dialogFPTitle);

			var dialogView = LayoutInflater.Inflate(Resource.Layout.dialog_flightpoints, null);

			var rgMode = dialogView.FindViewById<RadioGroup>(Resource.Id.RG_FP);
			var etDistance = dialogView.FindViewById<EditText>(Resource.Id.ET_FPDistance);
			var etTime = dialogView.FindViewById<EditText>(Resource.Id.ET_FPTime);

			// Any mode other than 0 is treated as time.
			if (GlobalItems.S.FlightPointsMode == 0)
			{
				rgMode.Check(Resource.Id.RB_FPDistance);
				etTime.Enabled = false;
				etDistance.Enabled = true;
			}
			else
			{
				rgMode.Check(Resource.Id.RB_FPTime);
				etTime.Enabled = true;
				etDistance.Enabled = false;
			}

			// N2 formats with two decimals and the current culture's group separators, so 1234.5
			// shows as 1,234.50 in English cultures. double.TryParse accepts thousands separators,
			// so that text parses back to 1234.5.
			etDistance.Text = GlobalItems.S.FPDistance.ToString("N2");
			etTime.Text = GlobalItems.S.FPTime.ToString("N2");

			// Keeps exactly one input enabled as the user switches mode.
			rgMode.CheckedChange += delegate (object s, RadioGroup.CheckedChangeEventArgs ea)
			{
                if(ea.CheckedId == Resource.Id.RB_FPDistance)
                {
                    etTime.Enabled = false;
                    etDistance.Enabled = true;
                }
                if (ea.CheckedId == Resource.Id.RB_FPTime)
                {
                    etTime.Enabled = true;
                    etDistance.Enabled = false;
                }
            };

			builder.SetView(dialogView);

			builder.SetNegativeButton(Resource.String.global_cancel, delegate {
			});

			// The mode comes from the checked button, and both numbers are saved whichever mode is
			// chosen.
			builder.SetPositiveButton(Resource.String.global_continue, delegate {
				switch(rgMode.CheckedRadioButtonId)
				{
					case Resource.Id.RB_FPDistance:
						GlobalItems.S.FlightPointsMode = 0;
						break;

					case Resource.Id.RB_FPTime:
						GlobalItems.S.FlightPointsMode = 1;
						break;
				}

				// Text that does not parse, such as an empty field, leaves the stored value
				// unchanged and raises no error.
				if(double.TryParse(etDistance.Text, out double d))
				{
					GlobalItems.S.FPDistance = d;
				}

				if (double.TryParse(etTime.Text, out double t))
				{
					GlobalItems.S.FPTime = t;
				}
			});

			var dialog = builder.Create();
			dialog.Show();
		}

		private void MB_Traj3DFP_Click(object sender, EventArgs e)
		{
			ShowFlightPointsOptions();
		}

		private void MB_ICFP_Click(object sender, EventArgs e)
		{
			ShowFlightPointsOptions();
		}

		private void MB_ISFP_Click(object sender, EventArgs e)
		{
			ShowFlightPointsOptions();
		}

		/// <summary>
		/// Copies GlobalItems.S into the widgets, the inverse of OnPause, and may only run while
		/// GlobalItems.S is set. An integer code outside its known range matches no case and leaves
		/// its group as it was.
		/// </summary>
		private void UpdateSettingsDisplay()
		{
			mRG_ObjectMode.Check(GlobalItems.S.FlagObjPoint2Point ? Resource.Id.RB_ObjectP2P : Resource.Id.RB_ObjectP2Pts);
			mRG_SpaceMode.Check(GlobalItems.S.FlagSpaceP2P ? Resource.Id.RB_SpaceP2P : Resource.Id.RB_SpacePts);

			mSW_Auto2DA.Checked = GlobalItems.S.FlagAuto2DA;
			mSW_Auto3DV.Checked = GlobalItems.S.FlagAuto3DV;

			switch (GlobalItems.S.CircleResultMode)
			{
				case 0:
					mRG_CircleMode.Check(Resource.Id.RB_CircleMode3Point);
					break;
				case 1:
					mRG_CircleMode.Check(Resource.Id.RB_CircleMode4Point);
					break;
				case 2:
					mRG_CircleMode.Check(Resource.Id.RB_CircleMode5Point);
					break;
				case 3:
					mRG_CircleMode.Check(Resource.Id.RB_CircleModeFit);
					break;
			}

			// Setting the circle box fires its handler, which gives the arc box the same value;
			// the later assignment to the arc box then changes nothing.
			mCB_CircleShowConfidence.Checked = GlobalItems.S.FlagShowConfidence;

			switch (GlobalItems.S.ArcResultMode)
			{
				case 0:
					mRG_ArcMode.Check(Resource.Id.RB_ArcMode3Point);
					break;
				case 1:
					mRG_ArcMode.Check(Resource.Id.RB_ArcMode4Point);
					break;
				case 2:
					mRG_ArcMode.Check(Resource.Id.RB_ArcMode5Point);
					break;
				case 3:
					mRG_ArcMode.Check(Resource.Id.RB_ArcModeMOP_ARC_MODE_I);
					break;
				case 4:
					mRG_ArcMode.Check(Resource.Id.RB_ArcModeMOP_ARC_MODE_II);
					break;
			}

			mCB_ArcShowConfidence.Checked = GlobalItems.S.FlagShowConfidence;

			// DigitalLevelMode 0 and 1 pick the two buttons, the same codes OnPause writes.
			switch (GlobalItems.S.DigitalLevelMode)
			{
				case 0:
					mRG_DigitalLevel.Check(Resource.Id.RB_DigitalLevelIndisNm);
					break;
				case 1:
					mRG_DigitalLevel.Check(Resource.Id.RB_DigitalLevelIndisMasl);
					break;
			}

			mSW_P3DClosePath.Checked = GlobalItems.S.Flag3DPointsClosePathEnds;
			mSW_P3DShowLastLeg.Checked = GlobalItems.S.Flag3DPointsLastLeg;
			mSW_P3DShowError.Checked = GlobalItems.S.Flag3DPointsShowError;

			mSW_Traj3DClosePath.Checked = GlobalItems.S.Flag3DTrajClosePathEnds;

			// Prevent polygon and P3D dimension option events from firing.
			mRG_PolygonDimsLabels.CheckedChange -= MRG_DimsLabels_CheckedChange;
			mRG_P3DDimsLabels.CheckedChange -= MRG_DimsLabels_CheckedChange;

			// When the value changes, this assignment raises MSW_PolygonClosePath_CheckedChange.
			// The branch below repeats that handler's effect, covers the case where the value did
			// not change and no event fired, and in the open case restores the saved last-leg
			// flag.
			mSW_PolygonClosePath.Checked = GlobalItems.S.FlagPolygonClosePathEnds;
			if (GlobalItems.S.FlagPolygonClosePathEnds)
			{
				mSW_PolygonShowLastLeg.Checked = true;
				mSW_PolygonShowLastLeg.Enabled = false;
			}
			else
			{
				mSW_PolygonShowLastLeg.Checked = GlobalItems.S.FlagPolygonLastLeg;
				mSW_PolygonShowLastLeg.Enabled = true;
			}

			// Restore polygon and P3D dimension option events.
			mRG_PolygonDimsLabels.CheckedChange += MRG_DimsLabels_CheckedChange;
			// The dimension-label handler is attached again here, so the Check calls below run
			// with it. Checking the polygon group mirrors the same choice into the 3D-points
			// group, and the following Check on that group finds the id already checked and raises
			// nothing.
			mRG_P3DDimsLabels.CheckedChange += MRG_DimsLabels_CheckedChange;

			switch (GlobalItems.S.PrintDimensionsOrLabels)
			{
				case 0:
					mRG_PolygonDimsLabels.Check(Resource.Id.RB_PolygonDimsLabelsNone);
					mRG_P3DDimsLabels.Check(Resource.Id.RB_DimsLabelsNone);
					break;
				case 1:
					mRG_PolygonDimsLabels.Check(Resource.Id.RB_PolygonDimsLabelsDist);
					mRG_P3DDimsLabels.Check(Resource.Id.RB_DimsLabelsDist);
					break;
				case 2:
					mRG_PolygonDimsLabels.Check(Resource.Id.RB_PolygonDimsLabelsLabels);
					mRG_P3DDimsLabels.Check(Resource.Id.RB_DimsLabelsLabels);
					break;
			}

			// IrregularShapeMode 0 selects flight points and any other value selects continuous;
			// IrregularShapeOutput 0 selects separate and any other value selects merged.
			mRG_ISMode.Check((GlobalItems.S.IrregularShapeMode == 0) ? Resource.Id.RB_ISModeFlightPoints : Resource.Id.RB_ISModeContinuous);
			mRG_ISOutput.Check((GlobalItems.S.IrregularShapeOutput == 0) ? Resource.Id.RB_ISModeSeperate : Resource.Id.RB_ISModeMerged);
		}
	}
}
