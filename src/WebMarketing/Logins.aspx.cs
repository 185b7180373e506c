/*
 * Code-behind for a login page that checks a login name and password against [Table] and records
 * each successful login. Test_Login looks up the Id and stored Lozinka for the entered login and
 * passes that value to PasswordHash.Verify with the typed password. On a match it inserts the user
 * id, a timestamp string and the browser name into Logins, then rebinds GridView1 so the new row
 * shows. PageSwitch redirects to Page.aspx.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Web;
using System.Configuration;


namespace WebMarketing
{
    public partial class Logins : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, so the grid is reloaded before any button
            // handler runs.
            GridView1.DataBind();
        }
        protected void Test_Login(object sender, EventArgs e)
        {
            // This failure text is the default and is replaced only after the insert succeeds.
            string message = "Greška u logiranju";
            if(!(TextBoxLogin.Text == ""||TextBoxLogin.Text == ""))
            {
            HttpBrowserCapabilities browser = Request.Browser;

            string Browser = browser.Browser + " " + browser.Version;

            DateTime time = DateTime.Now;
            // Day first with a 24-hour clock; the time is stored as this formatted string, not as
            // a date value.
            string format = "dd/MM/yyyy HH:mm:ss";

            string StringTime = time.ToString(format);

            SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings["dbconnect"].ConnectionString);
            connection.Open();

            string findQuery = "SELECT Id,Lozinka FROM [Table] WHERE [Login] = @Login";
            SqlCommand findCommand = new SqlCommand(findQuery, connection);
            findCommand.Parameters.AddWithValue("@Login", TextBoxLogin.Text);
            SqlDataReader search = findCommand.ExecuteReader();

            bool found = search.Read();

            // With no matching row, userID is 0 and loz is null; the && below then skips Verify.
            int userID = found ? search.GetInt32(0) : 0;
            string loz = found ? search.GetString(1) : null;
            // The reader must be closed before the same connection runs the insert, since a
            // connection cannot execute another command while a reader is open on it.
            search.Close();

            if (found && PasswordHash.Verify(TextBoxPassword.Text, loz))
            {
                string query = "INSERT INTO Logins ( UserID, Vrijeme , Browser) VALUES (@userid , @vrijeme , @browser)"; // users Login info (login and un datum and browser) go in this table

                SqlCommand command = new SqlCommand(query, connection);

                command.Parameters.AddWithValue("@userid", userID);
                command.Parameters.AddWithValue("@vrijeme", StringTime);
                command.Parameters.AddWithValue("@browser", Browser);

                command.ExecuteNonQuery();

                    message = "Korisnik uspješno logiran!";
            }

            connection.Close();
            // Rebinding after the insert lets the grid include the login just recorded.
            GridView1.DataBind();

        }

            // Shown on both outcomes, carrying either the failure text or the success text.
            MessageBox.Show(message);

    }
        protected void PageSwitch(object sender, EventArgs e) 
        { 

            Response.Redirect("Page.aspx");
        }
    }
}
