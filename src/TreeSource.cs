/*
 * Builds a fixed three-level sample hierarchy: three administrators, each with three moderators,
 * each with three regular users, 39 users in all with three at the top. User is a plain holder of
 * name, role and child list, and the tree's lower levels are read from Subordinates. Only the top
 * level is observable; Subordinates is a plain List, which raises no change notifications.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace TreeView_SyncWithDataSource
{
    public class TreeSource : ObservableCollection<User>
    {
        public TreeSource()
        {         
            // Each loop counts 1 to 3, and the indices name each user by its path, e.g. i=2, j=1,
            // k=3 gives "User 2.1.3".
            for (int i = 1; i < 4; i++)
            {
                User admin = new User() { Name = string.Format("User {0}", i.ToString()), Role = "Administrator" };
                for (int j = 1; j < 4; j++)
                {
                    User mod = new User() { Name = string.Format("User {0}.{1}", i.ToString(), j.ToString()), Role = "Moderator" };
                    for (int k = 1; k < 4; k++)
                    {
                        User reg = new User() { Name = string.Format("User {0}.{1}.{2}", i.ToString(), j.ToString(), k.ToString()), Role = "Regular" };
                        mod.Subordinates.Add(reg);
                    }
                    admin.Subordinates.Add(mod);
                }
                // Each administrator is added only after its whole subtree has been built.
                this.Add(admin);
            }
        }
    }

    public class User
    {

        public User()
        {
            // Every user starts with an empty child list, so leaves and newly added users have
            // non-null Subordinates unless the setter replaces it.
            this.Subordinates = new List<User>();
        }

        private string role;
        public string Role
        {
            get { return this.role; }
            set { this.role = value; }
        }

        private string name;
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        private List<User> subordinates;
        public List<User> Subordinates
        {
            get { return this.subordinates; }
            set { this.subordinates = value; }
        }
    }
}
