/*
 * Holds the saved measurement rows for the RecyclerView and the subset the user has selected, and
 * reports changes back to the activity through two events. Reloads, deletions and selection
 * changes raise OnSelectionChanged with the new count, while ItemEdit raises
 * OnEditSavedMeasurement with the chosen row. Row views are bound from the current list, and each
 * holder is told whether its item is in the selection.
 */
using System;
using Android.Content;
using Android.Support.V7.Widget;
using Bravodex.Classes;
using Bravodex.Model;
using System.Collections.Generic;
using Android.Support.V7.App;
using Android.Views;
using System.Linq;
using SyraVel;

namespace Bravodex.Activities
{
    public class SMFAdapter : RecyclerView.Adapter
    {
        private List<SavedMeasurementFull> SavedMeasurements;
        /// <summary>
        /// Selected rows, matched against rows with Contains; GetSelected hands out this same list.
        /// </summary>
        private List<SavedMeasurementFull> SelectedItems;

        public event EventHandler<SelectionChangedEventArgs> OnSelectionChanged;
        public event EventHandler<EditSMFEventArgs> OnEditSavedMeasurement;

        private Context context;

        public SMFAdapter(Context context, List<SavedMeasurementFull> data = null)
        {
            if (data != null)
                this.SavedMeasurements = data;
            else
                this.SavedMeasurements = new List<SavedMeasurementFull>();

            this.SelectedItems = new List<SavedMeasurementFull>();
            this.context = context;
        }

        /// <summary>
        /// Replacing the data clears the selection and reports zero, so the activity's buttons are
        /// reset.
        /// </summary>
        public void ChangeDataSet(List<SavedMeasurementFull> data)
        {
            this.SavedMeasurements = data;
            SelectedItems.Clear();

            this.NotifyDataSetChanged();
            OnSelectionChanged?.Invoke(this, new SelectionChangedEventArgs { NumItemsSelected = 0 });
        }
        
        /// <summary>
        /// Finds the row by Id so a renamed item is redrawn in place.
        /// </summary>
        public void UpdateItem(SavedMeasurementFull smf)
        {
            // In case we updated the item..
            var index = SavedMeasurements.FindIndex(item => item.Id == smf.Id);
            NotifyItemChanged(index);
        }

        public void AddItem(SavedMeasurementFull item, bool selected = false)
        {
            SavedMeasurements.Add(item);
            if (selected)
                SelectedItems.Add(item);
            NotifyDataSetChanged();
        }
        
        /// <summary>
        /// Removes each selected item from the database and from the list, then clears the
        /// selection and reports zero.
        /// </summary>
        public void DeleteSelected()
        {
            foreach (var itemIndex in SelectedItems)
            {
                GlobalItems.SMFDB.Delete(itemIndex.Id);
                SavedMeasurements.Remove(itemIndex);
            }
            SelectedItems.Clear();
            NotifyDataSetChanged();
            OnSelectionChanged?.Invoke(this, new SelectionChangedEventArgs { NumItemsSelected = 0 });
        }

        public void ItemEdit(SavedMeasurementFull item)
        {
            EditSMFEventArgs args = new EditSMFEventArgs
            {
                smf = item
            };
            OnEditSavedMeasurement?.Invoke(this, args);
        }

        /// <summary>
        /// Adding an item already selected, or removing one that is not, changes nothing, but the
        /// count is still reported.
        /// </summary>
        public void ItemSelect(SavedMeasurementFull item, bool selected = true)
        {
            if (selected)
            {
                if (!SelectedItems.Contains(item))
                {
                    SelectedItems.Add(item);
                }
            }
            else
            {
                if (SelectedItems.Contains(item))
                {
                    SelectedItems.Remove(item);
                }
            }
            OnSelectionChanged?.Invoke(this, new SelectionChangedEventArgs { NumItemsSelected = SelectedItems.Count });
        }
        
        public List<SavedMeasurementFull> GetData()
        {
            return SavedMeasurements;
        }

        public List<SavedMeasurementFull> GetSelected()
        {
            return SelectedItems;
        }

        public override int ItemCount
        {
            get
            {
                return SavedMeasurements.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vh = holder as SMFItemHolder;
            try
            {
                var valueString = SavedMeasurements[position].ValueString;
                vh.tvValue.Text = valueString;
                vh.tvName.Text = SavedMeasurements[position].Name;
                vh.tvDateTime.Text = SavedMeasurements[position].DateTime.ToString();

                // save data in it for use when clicked:
                vh.dataItem = SavedMeasurements[position];
                // Restores the selected look for recycled views from SelectedItems.
                vh.SetSelected(SelectedItems.Contains(SavedMeasurements[position]));

                // The stored mode text is parsed case-insensitively to show its localized name.
                vh.tvMode.Text = UtilityClass.GetLocalizedMode((BravodexModes)Enum.Parse(typeof(BravodexModes), SavedMeasurements[position].Mode, true));
            }
            catch (Exception e)
            {
                // A failing row is reported to analytics instead of throwing, which leaves that
                // view partly filled.
                BravodexAnalytics.HandleException("SavedMeasurementsAdapter", "OnBindViewHolder", e);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.bravodex_rowcell_lv_savedmeasurement, parent, false);
            // The holder gets this adapter and the context along with its view.
            return new SMFItemHolder(itemView, this, context);
        }
    }
}
