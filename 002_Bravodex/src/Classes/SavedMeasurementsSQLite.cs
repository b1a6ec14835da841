/*
 * Keeps SavedMeasurementFull rows in a SQLite file in the user's documents folder, with methods to
 * count, insert, rename, list with filters, fetch and delete them. The constructor builds the path
 * and opens the connection. Each public method after it reopens the connection through Initialise
 * when the field is null, so calls need no set order. Mode filters pass the enum's ToString text
 * as the LIKE pattern. Name filters wrap the text in % so it matches anywhere in the name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Database;
using Android.Database.Sqlite;
using Android.Hardware;
using Android.Support.V4.View;
using Bravodex.Model;
using SyraVel;
using SQLite;

namespace Bravodex.Classes
{
    public class SavedMeasurementsSQLite
    {
        String PathToDatabase;
        SQLiteConnection mDB;

        public SavedMeasurementsSQLite()
        {
            string folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            PathToDatabase = Path.Combine(folder, "SavedMeasurements.db");
            Initialise();
        }

        public int Count()
        {
            if (mDB == null)
            {
                Initialise();
            }
            
            return mDB.ExecuteScalar<int>("SELECT COUNT(Id) FROM SavedMeasurementFull");
        }

        public int Count(BravodexModes mode)
        {
            if (mDB == null)
            {
                Initialise();
            }

            string m = mode.ToString();
            // The mode text carries no % wildcard, so LIKE compares it against the whole Mode
            // value, ignoring case for ASCII letters.
            string query = "SELECT COUNT(Id) FROM SavedMeasurementFull WHERE Mode LIKE ?";  
            
            return mDB.ExecuteScalar<int>(query, m);
        }

        public bool Store(SavedMeasurementFull smf)
        {
            if(mDB == null)
            {
                Initialise();
            }
            // Insert returns the number of rows added, so true means exactly one row was written.
            return (mDB.Insert(smf) == 1);
        }

        public bool Update(SavedMeasurementFull smf)
        {
            if (mDB == null)
            {
                Initialise();
            }
            String query = "UPDATE SavedMeasurementFull SET Name = ? WHERE Id = ?";
            // Only the Name column changes; the result is true only when a row with this Id
            // existed and was updated.
            return (mDB.Execute(query, smf.Name, smf.Id) == 1);
        }

        public List<SavedMeasurementFull> ListSavedMeasurements(BravodexModes mode)
        {
            if (mDB == null)
            {
                Initialise();
            }
            string m = mode.ToString();
            string query = "SELECT Id, DateTime, Mode, Name, Warnings, ValueString FROM SavedMeasurementFull WHERE Mode LIKE ?";
            
            return mDB.Query<SavedMeasurementFull>(query, m);
        }

        public List<SavedMeasurementFull> ListSavedMeasurements(String nameFilter, BravodexModes mode)
        {
            if (mDB == null)
            {
                Initialise();
            }
            string m = mode.ToString();
            string query = "SELECT Id, DateTime, Mode, Name, Warnings, ValueString FROM SavedMeasurementFull WHERE Name LIKE ? AND Mode LIKE ?";

            // With the filter "ab" the pattern becomes %ab%, which matches a name such as "Slab
            // 1".
            return mDB.Query<SavedMeasurementFull>(query, "%" + nameFilter + "%", m);
        }

        public List<SavedMeasurementFull> ListSavedMeasurements(String nameFilter)
        {
            if (mDB == null)
            {
                Initialise();
            }
            string query = "SELECT Id, DateTime, Mode, Name, Warnings, ValueString FROM SavedMeasurementFull WHERE Name LIKE ?";

            return mDB.Query<SavedMeasurementFull>(query, "%" + nameFilter + "%");
        }

        public List<SavedMeasurementFull> ListAll()
        {
            if(mDB == null)
            {
                Initialise();
            }
            return mDB.Query<SavedMeasurementFull>("SELECT Id, DateTime, Mode, Name, Warnings, ValueString FROM SavedMeasurementFull");
        }

        public SavedMeasurementFull GetSavedMeasurement(int id)
        {
            if(mDB == null)
            {
                Initialise();
            }
            // Looks up by primary key and throws when no row matches, unlike the list methods,
            // which return an empty list.
            return mDB.Get<SavedMeasurementFull>(id);
        }

        public List<SavedMeasurementFull> ListLastNMeasurements(int n)
        {
            if (mDB == null)
            {
                Initialise();
            }

            // Largest Ids come first: with n = 5 the query ends in LIMIT 5 and returns the five
            // rows with the highest Id.
            String query = "SELECT * FROM SavedMeasurementFull ORDER BY Id DESC LIMIT " + n.ToString();

            return mDB.Query<SavedMeasurementFull>(query);
        }

        public bool Delete(int id)
        {
            if (mDB == null)
            {
                Initialise();
            }
            // Deletes by primary key; returns false when no row had that id.
            return (mDB.Delete<SavedMeasurementFull>(id) == 1);
        }

        private void Initialise()
        {
            // The true argument makes sqlite-net store DateTime values as ticks.
            mDB = new SQLiteConnection(PathToDatabase, true);
            // An empty column list means the table is absent, so it is created from the
            // SavedMeasurementFull mapping only when the file lacks it.
            if (mDB.GetTableInfo("SavedMeasurementFull").Count < 1)
            {
                mDB.CreateTable<SavedMeasurementFull>();
            }
        }

    }
}
