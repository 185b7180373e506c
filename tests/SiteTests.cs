using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace WebMarketing.Tests;

// Drives the site that test.sh starts, as a browser does: the host, Global.asax, the pages and the SQL Server stand-in.
public class SiteTests
{
    const string Phone = "Mozilla/5.0 (iPhone; CPU iPhone OS 17_0 like Mac OS X) AppleWebKit/605.1.15 (KHTML, like Gecko) Mobile/15E148";
    readonly HttpClient client = new(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri("http://127.0.0.1:8080/") };
    readonly string login = "t" + Guid.NewGuid().ToString("N")[..8];
    Uri url;
    string html;

    async Task Send(Task<HttpResponseMessage> request)
    {
        HttpResponseMessage response = await request;
        // HttpClient follows redirects, so this is the URL of the page actually shown, and the
        // next postback goes there.
        url = response.RequestMessage.RequestUri;
        html = await response.Content.ReadAsStringAsync();
        Assert.True(response.IsSuccessStatusCode, html);
    }

    Task Get(string path) => Send(client.GetAsync(path));

    // posts the form back with its hidden fields and text boxes, and the given fields
    Task Post(params (string Name, string Value)[] fields)
    {
        var form = new Dictionary<string, string>();
        // Every input's name and value are scraped, and submit buttons are skipped so that only
        // the one given in fields is posted, as a browser posts only the clicked button; a missing
        // attribute gives an empty string.
        foreach (Match input in Regex.Matches(html, "<input [^>]*>"))
        {
            string Attribute(string name) => WebUtility.HtmlDecode(Regex.Match(input.Value, $" {name}=\"([^\"]*)\"").Groups[1].Value);
            if (Attribute("type") != "submit") form[Attribute("name")] = Attribute("value");
        }
        foreach (var field in fields) form[field.Name] = field.Value;
        return Send(client.PostAsync(url, new FormUrlEncodedContent(form)));
    }

    Task Click(string text, params (string, string)[] fields) =>
        Post(fields.Append((Regex.Match(html, $"name=\"([^\"]+)\" value=\"{text}\"").Groups[1].Value, text)).ToArray());

    Task RowCommand(string command, string login) =>
        Post(("__EVENTTARGET", "GridView1"), ("__EVENTARGUMENT", command + "$" + Rows().FindIndex(row => row.Contains(login))));

    /// <summary>
    /// Takes GridView1 up to its first closing table tag, or an empty match when there is no grid,
    /// which gives no rows. The header row has no td cells and is dropped, and a cell that holds
    /// markup does not match.
    /// </summary>
    List<string[]> Rows() => Regex.Matches(Regex.Match(html, "id=\"GridView1\".*?</table>|$", RegexOptions.Singleline).Value, "<tr>(.*?)</tr>", RegexOptions.Singleline)
        .Select(row => Regex.Matches(row.Groups[1].Value, "<td>([^<]*)</td>").Select(cell => WebUtility.HtmlDecode(cell.Groups[1].Value)).ToArray())
        .Where(cells => cells.Length > 0).ToList();

    async Task AddUser(string ime, string prezime, string login, string lozinka)
    {
        await Get("Page");
        await Click("Dodaj novog");
        await Click("Dodaj novog korisnika", ("TextBoxIme", ime), ("TextBoxPrezime", prezime), ("TextBoxLogin", login), ("TextBoxLozinka", lozinka));
    }

    [Fact]
    public async Task AddedUsersAreListedAndAnEmptyFieldAddsNothing()
    {
        await AddUser("Ana", "Horvat", login, "tajna");
        await AddUser("Iva", "Kovač", login + "b", "lozinka");
        // Column 0 holds the id and column 4 the stored password, so 1..4 compares first name,
        // surname and login.
        Assert.Contains(Rows(), row => row[1..4].SequenceEqual(new[] { "Ana", "Horvat", login }));
        Assert.Contains(Rows(), row => row[1..4].SequenceEqual(new[] { "Iva", "Kovač", login + "b" }));
        // The plain passwords must appear in no cell.
        Assert.DoesNotContain(Rows(), row => row.Contains("tajna") || row.Contains("lozinka"));
        Assert.DoesNotContain("TextBoxIme", html);

        int count = Rows().Count;
        // An empty surname must add no row and leave the form shown.
        await AddUser("Marko", "", login + "c", "x");
        Assert.Equal(count, Rows().Count);
        Assert.Contains("TextBoxIme", html);
    }

    [Fact]
    public async Task IspraviFillsTheFormAndSpremiPromjeneChangesThatRow()
    {
        await AddUser("Ana", "Horvat", login, "tajna");
        string lozinka = Rows().Single(row => row.Contains(login))[4];
        await RowCommand("Ispravi", login);
        Assert.Matches($"(?s)value=\"Ana\" name=\"TextBoxIme\".*value=\"Horvat\" name=\"TextBoxPrezime\".*value=\"{login}\" name=\"TextBoxLogin\"", html);
        Assert.Contains("<input type=\"text\" name=\"TextBoxLozinka\"", html);

        await Click("Spremi promjene", ("TextBoxIme", "Ivana"), ("TextBoxLozinka", "nova"));
        // The new stored value must differ from both the old one and the plain text nova.
        Assert.Contains(Rows(), row => row[1..4].SequenceEqual(new[] { "Ivana", "Horvat", login }) && row[4] != lozinka && row[4] != "nova");
        Assert.DoesNotContain("TextBoxIme", html);
    }

    [Fact]
    public async Task ObrisiDeletesThatRow()
    {
        await AddUser("Ana", "Horvat", login, "tajna");
        await AddUser("Iva", "Kovač", login + "b", "lozinka");
        await RowCommand("Obrisi", login);
        Assert.DoesNotContain(Rows(), row => row.Contains(login));
        Assert.Contains(Rows(), row => row.Contains(login + "b"));
    }

    [Fact]
    public async Task OdustaniHidesTheForm()
    {
        await Get("Page");
        await Click("Dodaj novog");
        await Click("Odustani", ("TextBoxIme", "Ana"));
        Assert.DoesNotContain("TextBoxIme", html);
    }

    [Fact]
    public async Task TestLoginRecordsTheRightPasswordOnly()
    {
        await AddUser("Ana", "Horvat", login, "tajna");
        string id = Rows().Single(row => row.Contains(login))[0];
        await Get("Logins");
        int count = Rows().Count;

        // A wrong password adds no row. The right one appends one row with the user's id, a date
        // and time in the format checked below, and a non-empty third cell.
        await Click("Testiraj login", ("TextBoxLogin", login), ("TextBoxPassword", "kriva"));
        Assert.Equal(count, Rows().Count);

        await Click("Testiraj login", ("TextBoxLogin", login), ("TextBoxPassword", "tajna"));
        Assert.Equal(count + 1, Rows().Count);
        Assert.Equal(id, Rows()[^1][0]);
        Assert.Matches(@"^\d\d/\d\d/\d{4} \d\d:\d\d:\d\d$", Rows()[^1][1]);
        Assert.NotEmpty(Rows()[^1][2]);
    }

    [Fact]
    public async Task ButtonsGoBetweenTheFriendlyUrls()
    {
        await Get("Page");
        await Click("Logins");
        Assert.Contains("TextBoxPassword", html);
        await Click("Korisnici");
        Assert.Contains("Dodaj novog", html);
    }

    [Fact]
    public async Task ExamplePagesFollowTheChosenView()
    {
        // Four directories up from the test output, then into the site folder that the running
        // site is expected to serve.
        string site = Path.Combine(AppContext.BaseDirectory, "../../../../src/WebMarketing/");
        File.WriteAllText(site + "Example.aspx", "<%@ Page MasterPageFile=\"~/Site.Master\" %>\n<asp:Content ContentPlaceHolderID=\"MainContent\" runat=\"server\">Desktop page</asp:Content>\n");
        File.WriteAllText(site + "Example.Mobile.aspx", "<%@ Page MasterPageFile=\"~/Site.Mobile.Master\" %>\n<asp:Content ContentPlaceHolderID=\"MainContent\" runat=\"server\">Mobile page</asp:Content>\n");
        try
        {
            await Get("Example");
            Assert.Contains("Desktop page", html);
            // There is no view cookie yet, so IsMobileView falls back to mobile-device detection
            // of this user agent, and Example.Mobile.aspx is served.
            client.DefaultRequestHeaders.UserAgent.ParseAdd(Phone);
            await Get("Example");
            Assert.Contains("Mobile page", html);
            var link = Regex.Match(html, "Mobile view \\| <a href=\"([^\"]+)\">Switch to Desktop</a>");
            Assert.True(link.Success, html);
            // The phone user agent is still sent, so the desktop page can come back only if the
            // choice is remembered, as the view cookie set by the switch handler does.
            await Get(WebUtility.HtmlDecode(link.Groups[1].Value));
            Assert.Contains("Desktop page", html);
        }
        finally
        {
            File.Delete(site + "Example.aspx");
            File.Delete(site + "Example.Mobile.aspx");
        }
    }
}
