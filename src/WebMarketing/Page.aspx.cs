/*
 * Code-behind for a page that lists rows of [Table] in GridView1 and lets the user add, edit and
 * delete them. Row buttons either delete a row or load it into the Table2 panel for editing.
 * ButtonKreiraj.Text acts as the mode flag: "Spremi promjene" makes Kreiraj_korisnika call
 * Spremi_promjene to update the row, and any other text makes it insert a new one.
 * GridView1.SelectedIndex carries the edited row from rowCommand to Spremi_promjene across
 * postbacks. Passwords are written as PasswordHash.Hash of the typed text, and Odustani hides and
 * clears the panel after each save.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Configuration;
using System.Windows.Forms;
using System.Data;

namespace WebMarketing
{
    public partial class Page : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
                // Rebinds on every request, so the grid reflects any change made in an earlier
                // postback.
                GridView1.DataBind();
            
        }

        /// <summary>
        /// Opens an empty panel and sets the button text to insert mode, so the next save adds a
        /// row instead of updating one.
        /// </summary>
        protected void Dodaj_novog_show (object sender, EventArgs e)
        {
            Table2.Visible = true;
            TextBoxIme.Text = "";
            TextBoxLogin.Text = "";
            TextBoxLozinka.Text = "";
            TextBoxPrezime.Text = "";
            ButtonKreiraj.Text = "Dodaj novog korisnika";
        }

        protected void rowCommand (object sender , System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            // CommandArgument is the row index in the grid; DataKeys maps it to the row's Id.
            // SelectedIndex is set here so Spremi_promjene can find the same Id later.
            int index = Convert.ToInt32(e.CommandArgument);
            GridView1.SelectedIndex = index;
            int id = (int)GridView1.DataKeys[index].Value;

            // One connection serves both command branches and is closed after the grid is rebound.
            SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings["dbconnect"].ConnectionString);
            connection.Open();



            if (e.CommandName == "Obrisi")
            {

                string query = "DELETE FROM [Table] WHERE Id= @id";

                SqlCommand delCommand = new SqlCommand(query, connection);
                delCommand.Parameters.AddWithValue("@id", id);
                delCommand.ExecuteNonQuery();



            }
            if (e.CommandName == "Ispravi")
            {
                // This exact text switches Kreiraj_korisnika into update mode; it must match the
                // string compared there.
                ButtonKreiraj.Text = "Spremi promjene";
                if (!Table2.Visible)
                {
                    Table2.Visible = true;
                }
 
                string query = "SELECT Ime , Prezime , Login FROM [Table] WHERE Id= @id";
                SqlCommand selectCommand = new SqlCommand(query, connection);
                selectCommand.Parameters.AddWithValue("id", id);

                SqlDataReader read = selectCommand.ExecuteReader();
                read.Read();

                TextBoxIme.Text = read.GetString(0);
                TextBoxLogin.Text = read.GetString(2);
                // The password box is left empty on purpose, because saving requires a new
                // password and writes a fresh hash.
                TextBoxLozinka.Text = "";
                TextBoxPrezime.Text = read.GetString(1);

            }
            GridView1.DataBind();

            connection.Close();
        }

        // ovdje je za dodavanje novih redova u SQL table-u i ispravke 
        protected void Kreiraj_korisnika(object sender, EventArgs e)
        {
            // Names of empty fields are collected in fixed order: Ime, Prezime, Login, Lozinka.
            List<string> errorList = new List<string>();

            if (TextBoxIme.Text == "")
            {
                errorList.Add("Ime");
            }
            if (TextBoxPrezime.Text == "")
            {
                errorList.Add("Prezime");
            }
            if (TextBoxLogin.Text == "")
            {
                errorList.Add("Login");
            }
            if (TextBoxLozinka.Text == "")
            {
                errorList.Add("Lozinka");
            }

            if (errorList.Count == 0)
            {
                // The update path does its own rebinding and reset; the insert path below does the
                // same itself.
                if (ButtonKreiraj.Text.Equals("Spremi promjene")) { Spremi_promjene(sender, e); }
                else
                {

                    SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings["dbconnect"].ConnectionString);
                    connection.Open();

                    string query = "INSERT INTO [Table] (Ime , Prezime , Login , Lozinka) VALUES (@ime , @prezime , @login , @lozinka )";
                    SqlCommand command = new SqlCommand(query, connection);

                    command.Parameters.AddWithValue("@ime", TextBoxIme.Text);
                    command.Parameters.AddWithValue("@prezime", TextBoxPrezime.Text);
                    command.Parameters.AddWithValue("@login", TextBoxLogin.Text);
                    command.Parameters.AddWithValue("@lozinka", PasswordHash.Hash(TextBoxLozinka.Text));
                    command.ExecuteNonQuery();
                    connection.Close();

                    GridView1.DataBind();

                }
                    // Shown after both insert and update; Odustani then hides the panel.
                    MessageBox.Show("Podaci uspješno promijenjeni");

                    Odustani(sender, e);

            }
            


            else
            {
                
                // Example: with Ime and Login empty the text becomes "Unesite podatke za polja:
                // Ime ,Login", since " ," is added after every name except the last.
                string message = "Unesite podatke za polja: ";

                foreach(string error in errorList)
                {
                    message += error;
                    if (!error.Equals(errorList[errorList.Count - 1])) { message += " ,"; }
                }

                MessageBox.Show(message);

            }
        }

        //ovdje se niti brise niti kreira novi red - posebna je ova metoda za spremanje promjena nakon izmjene u nečijem User profilu
        protected void Spremi_promjene(object sender , EventArgs e)
        {
            SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings["dbconnect"].ConnectionString);
            connection.Open();

            // Relies on the SelectedIndex set by the Ispravi command in rowCommand.
            int id = (int)GridView1.DataKeys[GridView1.SelectedIndex].Value;
            string query =
                "UPDATE [Table] SET Ime = @ime , Prezime = @prezime , Login = @login , Lozinka = @lozinka " +
                " WHERE Id = @id ";

            SqlCommand updateCommand = new SqlCommand(query, connection);
            updateCommand.Parameters.AddWithValue("@ime", TextBoxIme.Text);
            updateCommand.Parameters.AddWithValue("@prezime", TextBoxPrezime.Text);
            updateCommand.Parameters.AddWithValue("@login", TextBoxLogin.Text);
            updateCommand.Parameters.AddWithValue("@lozinka", PasswordHash.Hash(TextBoxLozinka.Text));
            updateCommand.Parameters.AddWithValue("@id", id);

            // The selection is cleared before rebinding so no row stays highlighted after the
            // save.
            GridView1.SelectedIndex = -1;
            updateCommand.ExecuteNonQuery();
            GridView1.DataBind();
            connection.Close();
            Odustani(sender, e); // odustani jer je potrebno resetirati box koji se pojavljuje za promjenu podatka i vratiti ga u neutralni mod gdje jedino dodaje novi red

        }

        // ne resetira jedino sebi button Text vec sve u vec a promijeni button text uvijek kad se pritisne bilo koji od tri buttona koja omogucuje promjenu
        protected void Odustani (object sender , EventArgs e)
        {
            // Hiding the panel returns the page to plain list view until Dodaj_novog_show or
            // Ispravi opens it again.
            Table2.Visible = false;

            TextBoxIme.Text = "";
            TextBoxLogin.Text = "";
            TextBoxLozinka.Text = "";
            TextBoxPrezime.Text = "";
        }
        /// <summary>
        /// Redirects to the page that lists recorded logins.
        /// </summary>
        protected void Logins(object sender , EventArgs e)
        {
            Response.Redirect("Logins.aspx");

        }

    }
}
