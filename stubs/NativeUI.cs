// Stand-in for the NativeUI menu library: menus, items and submenus worked from the keyboard. Up/Down move
// the highlight, Enter selects or opens a submenu, Backspace/Escape go back when let go. What the open menu
// was drawn is kept for the host to print.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GTA;

namespace NativeUI
{
    public delegate void ItemSelectEvent(UIMenu sender, UIMenuItem selectedItem, int index);

    public class UIMenuItem
    {
        public UIMenuItem(string text) : this(text, "")
        {
        }

        public UIMenuItem(string text, string description)
        {
            Text = text;
            Description = description;
        }

        public string Text { get; set; }
        public string Description { get; set; }

        // Set on the highlighted item only.
        public bool Selected { get; set; }
    }

    public class UIMenu
    {
        internal readonly List<UIMenuItem> Items = new List<UIMenuItem>();
        internal readonly Dictionary<UIMenuItem, UIMenu> Children = new Dictionary<UIMenuItem, UIMenu>();
        internal UIMenu Parent;
        internal int Highlighted;

        public UIMenu(string title, string subtitle)
        {
            Title = title;
            Subtitle = subtitle;
        }

        public string Title { get; }
        public string Subtitle { get; }
        public bool Visible { get; set; }

        public event ItemSelectEvent OnItemSelect;

        public void AddItem(UIMenuItem item)
        {
            item.Selected = Items.Count == 0;
            Items.Add(item);
        }

        internal void MoveHighlight(int step)
        {
            Items[Highlighted].Selected = false;
            Highlighted = (Highlighted + step + Items.Count) % Items.Count;
            Items[Highlighted].Selected = true;
        }

        internal void Select()
        {
            UIMenuItem item = Items[Highlighted];
            UIMenu child;
            if (Children.TryGetValue(item, out child))
            {
                Visible = false;
                child.Visible = true;
            }
            else
            {
                OnItemSelect?.Invoke(this, item, Highlighted);
            }
        }

        internal IEnumerable<string> Lines() => new[] { Title + " - " + Subtitle }.Concat(Items.Select(i => (i.Selected ? "> " : "  ") + i.Text));

        internal void GoBack()
        {
            Visible = false;
            if (Parent != null)
            {
                Parent.Visible = true;
            }
        }
    }

    public class MenuPool
    {
        // The menu drawn last frame, for the host to print.
        internal static UIMenu Shown;
        private readonly List<UIMenu> menus = new List<UIMenu>();
        private readonly HashSet<Keys> lastKeys = new HashSet<Keys>();

        public void Add(UIMenu menu) => menus.Add(menu);

        public UIMenu AddSubMenu(UIMenu menu, string text, string description)
        {
            var item = new UIMenuItem(text, description);
            menu.AddItem(item);
            var submenu = new UIMenu(menu.Title, text) { Parent = menu };
            menu.Children[item] = submenu;
            Add(submenu);
            return submenu;
        }

        public bool IsAnyMenuOpen() => menus.Any(m => m.Visible);

        public void CloseAllMenus() => menus.ForEach(m => m.Visible = false);

        /// <summary>
        /// Nothing is drawn through Function, unlike NativeUI, so the menu never shows in the drawn
        /// overlay; only Shown records it.
        /// </summary>
        public void ProcessMenus()
        {
            UIMenu menu = menus.FirstOrDefault(m => m.Visible);
            if (menu != null)
            {
                if (Pressed(Keys.Up))
                {
                    menu.MoveHighlight(-1);
                }
                if (Pressed(Keys.Down))
                {
                    menu.MoveHighlight(1);
                }
                if (Pressed(Keys.Return))
                {
                    menu.Select();
                }
                if (LetGo(Keys.Back) || LetGo(Keys.Escape))
                {
                    menu.GoBack();
                }
            }
            lastKeys.Clear();
            lastKeys.UnionWith(Game.HeldKeys);

            Shown = menus.FirstOrDefault(m => m.Visible);
        }

        private bool Pressed(Keys key) => Game.IsKeyPressed(key) && !lastKeys.Contains(key);

        private bool LetGo(Keys key) => !Game.IsKeyPressed(key) && lastKeys.Contains(key);
    }
}
