/*
 * Runs the app through Plugin.Main, with console input standing in for clicks, and compares the
 * text it prints. The first two tests check the startup tree and what two clicks do to the top
 * level. The others build a Button and the template selector directly, so they need no console
 * input. Run swaps the console's input and output, and that is why the tests sit in one class.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Xunit;

namespace TreeView_SyncWithDataSource.Tests
{
    // One class, so that no two tests swap the console at once.
    public class PageTests
    {
        // A line of input is a click.
        private static string Run(string input)
        {
            StringWriter output = new StringWriter();
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            Plugin.Main();
            return output.ToString();
        }

        [Fact]
        public void StartShowsTheUsersInThreeLevelsByRole()
        {
            // For each i in 1..3 the expected text has "User i (bold)", then "  User i.j" for each
            // j, then "    User i.j.k" for each k. That makes 3 + 9 + 27 = 39 lines after the
            // button line.
            string expected = "[Add / Remove item]\n" + string.Concat(
                from i in "123" select "User " + i + " (bold)\n" + string.Concat(
                    from j in "123" select "  User " + i + "." + j + "\n" + string.Concat(
                        from k in "123" select "    User " + i + "." + j + "." + k + "\n")));
            // With empty input the first ReadLine gives null, so no click happens and only the
            // startup page is printed.
            Assert.Equal(expected, Run(""));
        }

        [Fact]
        public void ClicksRemoveAndAddTopLevelUsers()
        {
            // Two input lines make two clicks, so three pages are printed, each beginning with the
            // button line.
            string output = Run("\n\n");
            string[] pages = output.Split("[Add / Remove item]\n", StringSplitOptions.RemoveEmptyEntries);
            // The button line is split off, so the pattern counts the lines that start with
            // neither a space nor a newline. Those are the top-level users, for example 3 at
            // start, 2 after the first click and 3 after the second.
            Assert.Equal(new[] { 3, 2, 3 }, pages.Select(page => Regex.Matches(page, "^[^ \n]", RegexOptions.Multiline).Count));
            // Last, unindented, not bold and with no children: the regular template's text.
            Assert.EndsWith("\nNewly added item\n", output);
        }

        [Fact]
        public void AnErrorInAClickIsReportedToThePage()
        {
            // Constructing App sets Application.Current, which Application.Call reads when the
            // click throws.
            new App();
            Button button = new Button();
            button.Click += (sender, e) => { throw new InvalidOperationException("a \"quoted\"\r\nline"); };
            StringWriter error = new StringWriter();
            Console.SetError(error);
            button.PerformClick();
            // The expected start shows the message's double quotes as single quotes and its CR LF
            // as a backslash and n.
            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight 2 Application a 'quoted'\\nline", error.ToString());
            // PerformClick must not throw here, so by Application.Call the app's
            // UnhandledException handler has to set Handled. It must also write the error script
            // exactly once.
            Assert.Single(Regex.Matches(error.ToString(), "throw new Error"));
        }

        [Fact]
        public void SelectorGivesOtherItemsNoTemplateAndNeedsThePage()
        {
            Assert.Null(new TreeViewDataTemplateSelector().SelectTemplate("not a user", new Page()));
            Assert.Throws<ArgumentException>(() => new TreeViewDataTemplateSelector().SelectTemplate(new User(), new TextBlock()));
        }
    }
}
