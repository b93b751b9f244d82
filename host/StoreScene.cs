/*
 * Builds the store screens of the profile scene in code and registers prefabs for their item rows
 * and models. Each screen gets its serialized fields filled by name with Set. Build adds a
 * component and gives every empty widget field a child object of its own, recursively; Clear then
 * empties the fields that game code assigns itself. StoreScreens builds the weapon customization
 * screen before the weapon screen, because each holds the other, and finally wires back links and
 * the StoreScreenManager. StorePrefabs registers a builder for each item row type and for each gun
 * and grenade in the catalogue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Store.Items;
using Mirinia.Smokehead.UI.Screen.Store;
using Mirinia.Smokehead.UI.ScreenPackage;
using Mirinia.Smokehead.UI.Store;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>The store screens of the profile scene, their item prefabs and the store models.</summary>
    public static partial class Scenes
    {
        /// <summary>Widget types that a screen or popup owns as its own children (a scene never shares them between screens).</summary>
        static readonly Type[] OwnParts =
        {
            typeof(Text), typeof(Image), typeof(Button), typeof(Slider), typeof(ItemFieldDetail), typeof(CustomeBar),
            typeof(EasyTween), typeof(LayoutElement), typeof(Animator), typeof(Renderer), typeof(ModalRotation), typeof(ScrollRect),
        };

        /// <summary>Adds a component whose empty widget slots get widgets of their own, as children named after the slots.</summary>
        static T Build<T>(GameObject go, Action<T> set = null) where T : Component
        {
            // The set callback runs before Parts, so fields it fills are treated as taken and get
            // no generated child.
            return Engine.AddComponent<T>(go, c => { set?.Invoke(c); Parts(c); });
        }

        static void Parts(Component c)
        {
            // Walks the type and its base types, stopping at the first type from the engine's own
            // assembly. DeclaredOnly makes each field come up once, at the level that declares it.
            for (var t = c.GetType(); t != null && t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only serialized fields count (public or marked SerializeField), and only
                    // while they hold nothing.
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) as UnityEngine.Object != null) continue;
                    // The field's type must be one of the widget types or derive from one. Fields
                    // typed as arrays, Component or GameObject are never filled here.
                    if (!OwnParts.Any(p => p.IsAssignableFrom(f.FieldType))) continue;
                    // The child is named after the owner and the field: a field "title" on object
                    // "Shop" gives "Shop.title".
                    var child = Child(c.gameObject, c.gameObject.name + "." + f.Name);
                    // A Renderer field gets a MeshRenderer, a concrete kind of renderer.
                    var type = f.FieldType == typeof(Renderer) ? typeof(MeshRenderer) : f.FieldType;
                    // Build is called through reflection because the type is known only at run
                    // time. Each part then fills its own widget fields in turn.
                    var part = (Component)typeof(Scenes).GetMethod(nameof(Build), BindingFlags.Static | BindingFlags.NonPublic)
                        .MakeGenericMethod(type).Invoke(null, new object[] { child, null });
                    f.SetValue(c, part);
                }
        }

        /// <summary>Empties slots that the code assigns itself (a scene leaves them empty): the fill rule's object goes.</summary>
        static void Clear(Component c, params string[] fields)
        {
            foreach (var name in fields)
            {
                // Fields are looked up by name on the component's type.
                var f = Slot(c.GetType(), name);
                // A field pointing into this component's own hierarchy loses that whole object.
                // One pointing elsewhere is only emptied.
                if (f.GetValue(c) is Component filled && filled.transform.IsChildOf(c.transform)) UnityEngine.Object.DestroyImmediate(filled.gameObject);
                // Emptied whether or not it held anything.
                f.SetValue(c, null);
            }
        }

        static GameObject Tagged(GameObject parent, string name, string tag, bool active = true)
        {
            // Adds a child of the parent and gives it the tag; the store's tagged objects are made
            // this way.
            var go = Child(parent, name, active);
            go.tag = tag;
            return go;
        }

        /// <summary>A scroll view whose content is a list of items made from a prefab.</summary>
        static ScrollableList List(GameObject parent, string name, string itemPrefab, bool active = true)
        {
            // The view is 800 by 200; its content child holds the rows.
            var view = Child(parent, name, active);
            ((RectTransform)view.transform).sizeDelta = new Vector2(800, 200);
            var content = Child(view, name + ".Content");
            var rect = (RectTransform)content.transform;
            // The ScrollRect scrolls the content's rectangle.
            var scroll = Engine.AddComponent<ScrollRect>(view, s => s.content = rect);
            return Engine.AddComponent<ScrollableList>(content, l =>
            {
                // Uses the ScrollableItem of the row prefab registered under the same path.
                Set(l, "itemPrefab", Engine.Prefab(itemPrefab).GetComponent<ScrollableItem>());
                Set(l, "scroll", scroll);
                Set(l, "screenNextImg", (RectTransform)Child(view, name + ".NextImage").transform);
                // "patent" and "containerRect" are the content and the view, which hold the rows
                // and frame them.
                Set(l, "patent", rect);
                Set(l, "containerRect", (RectTransform)view.transform);
            });
        }

        /// <summary>A tab: a toggle of a group whose switching calls the screen's handler with it.</summary>
        static CustomToogle Tab(GameObject parent, string name, ToggleGroup group, Action<CustomToogle> onChange, bool on = false)
        {
            return Engine.AddComponent<CustomToogle>(Child(parent, name), t =>
            {
                // Joining the group makes the tabs exclude each other.
                t.group = group;
                t.isOn = on;
                // Added after isOn is set, so the initial state calls no handler. The handler gets
                // the toggle, not the bool, and is called both when the tab turns on and when it
                // turns off.
                t.onValueChanged.AddListener(isOn => onChange(t));
            });
        }

        static StoreScreenManager StoreScreens(GameObject store)
        {
            // Every screen starts inactive, the main store included.
            var weaponObject = Child(store, "WeaponScreen", false);
            var customizationObject = Child(store, "WeaponCustomizationScreen", false);
            var characterObject = Child(store, "CharacterScreen", false);
            var outfitObject = Child(store, "CharacterCustomizationScreen", false);
            var mainStore = Child(store, "MainStoreScreen", false);
            // The main store opens only the three sections; the customization screen is reached
            // from the weapon screen.
            Engine.AddComponent<MainStoreScreen>(mainStore, m =>
            {
                Set(m, "weaponScreen", weaponObject);
                Set(m, "characterScreen", characterObject);
                Set(m, "outfitScreen", outfitObject);
            });

            var weaponCamera = Child(store, "WeaponCamera");
            var weaponLight = Child(store, "WeaponLight");
            var characterModels = Child(store, "CharacterModals", false);
            // Only the character camera gets a Camera component; the other cameras and lights are
            // plain objects.
            var characterCamera = Engine.AddComponent<Camera>(Child(characterModels, "CharacterCamera"), c => { });
            var characterBackground = Child(characterModels, "CharacterBackgroundCamera");
            var characterLight = Child(characterModels, "CharacterLight", false);
            var model = StoreCharacterModel(characterModels);

            // One gun-model parent is shared by the weapon screen and the customization screen.
            var gunModels = Tagged(store, "UIGunParent", "UIGunParent");
            // Built first because WeaponScreen needs it; WeaponScreen then stores itself back into
            // it.
            var customization = WeaponCustomization(customizationObject, gunModels);
            WeaponScreen(weaponObject, gunModels, customization);
            CharacterScreens(characterObject, outfitObject, model, characterModels, characterCamera, characterBackground, weaponCamera, characterLight, weaponLight);
            // Back from any section leads to the main store.
            foreach (var section in new[] { weaponObject, characterObject, outfitObject }) section.GetComponent<UIScreen>().previousScreen = mainStore;
            // Back from customization leads to the weapon screen.
            customization.previousScreen = weaponObject;

            return Engine.AddComponent<StoreScreenManager>(store, s =>
            {
                s.mainScreen = mainStore;
                s.weaponScreen = weaponObject.GetComponent<WeaponScreen>();
                // All four screens are listed, customization included.
                s.screenList = new[] { weaponObject, customizationObject, characterObject, outfitObject };
                s.modelList = new[] { characterModels };
            });
        }

        static WeaponeCoustomizationScreen WeaponCustomization(GameObject screen, GameObject gunModels)
        {
            var details = Tagged(screen, "CustomeGunDetails", Tag.CUSTOME_GUN_DETAILS);
            // The five names keep the same order as the lists and tab fields below: 0 muzzle, 1
            // scope, 2 bullet, 3 texture, 4 tac device.
            var buttons = new[] { "Muzzle", "Scope", "Bullet", "Texture", "TacDevice" }.Select(n => Child(screen, n + "Button")).ToArray();
            // One group for the five tabs, none of them on at first.
            var group = screen.AddComponent<ToggleGroup>();
            var lists = new[] { "MuzzleList", "ScopeList", "BulletList", "TextureList", "TacDeviceList" }.Select(n => List(screen, n, "UIPrefabs/AccessoryItem")).ToArray();
            WeaponeCoustomizationScreen customization = null;
            customization = Engine.AddComponent<WeaponeCoustomizationScreen>(screen, w =>
            {
                Set(w, "muzzelScroll", lists[0]); Set(w, "scopeScroll", lists[1]); Set(w, "bulletScroll", lists[2]);
                Set(w, "textureScroll", lists[3]); Set(w, "tacDviceScroll", lists[4]);
                Set(w, "muzzelBtn", Tab(buttons[0], "MuzzleTab", group, t => w.OnMuzzelBtnClick(t)));
                Set(w, "scopeBtn", Tab(buttons[1], "ScopeTab", group, t => w.OnScopeBtnClick(t)));
                Set(w, "bulletBtn", Tab(buttons[2], "BulletTab", group, t => w.OnBulletBtnClick(t)));
                Set(w, "textureBtn", Tab(buttons[3], "TextureTab", group, t => w.OnTextureBtnClick(t)));
                Set(w, "tacDviceBtn", Tab(buttons[4], "TacDeviceTab", group, t => w.OnTacDeviceBtnClick(t)));
                // The button objects also go in as an array, which Parts never fills.
                Set(w, "btns", buttons);
                Set(w, "gunModalsParent", gunModels);
            });
            // Emptied here and filled by WeaponScreen once that screen exists.
            Clear(customization, "weaponScreen");
            // Built with Build, so the popup's empty widget fields get children of their own.
            Build<GunDescriptionPop>(details);
            return customization;
        }

        static void WeaponScreen(GameObject screen, GameObject gunModels, WeaponeCoustomizationScreen customization)
        {
            var grenadeModels = Tagged(screen, "GrenadeModalParent", Tag.GRENADE_MODAL_PARENT);
            var gunDetails = Tagged(screen, "GunDetails", Tag.GUN_DETAILS);
            var grenadeDetails = Tagged(screen, "GrenadeDetails", Tag.GRENADE_DETAILS);
            Build<GunDescriptionPop>(gunDetails);
            Build<GrenadeDescriptionPop>(grenadeDetails);
            var group = screen.AddComponent<ToggleGroup>();
            // Added without Build, so only the fields set here are filled.
            var weaponScreen = Engine.AddComponent<WeaponScreen>(screen, w =>
            {
                Set(w, "weaponCustomizationScreen", customization);
                // Only the pistol list starts active, matching the pistol tab that starts on.
                Set(w, "pistolScroll", List(screen, "PistolList", "UIPrefabs/GunItem"));
                Set(w, "rifelScroll", List(screen, "RifleList", "UIPrefabs/GunItem", false));
                Set(w, "sniperScroll", List(screen, "SniperList", "UIPrefabs/GunItem", false));
                Set(w, "SMGScroll", List(screen, "SMGList", "UIPrefabs/GunItem", false));
                Set(w, "grenadeScroll", List(screen, "GrenadeList", "UIPrefabs/GrenadeItem", false));
                // Only the pistol tab is kept in a field. The other tabs live on through their
                // listeners alone.
                Set(w, "pistoltoggle", Tab(screen, "PistolTab", group, t => w.OnPistolBtnClick(t), on: true));
                Tab(screen, "RifleTab", group, t => w.OnRifelBtnClick(t));
                Tab(screen, "SniperTab", group, t => w.OnSniperBtnClick(t));
                Tab(screen, "SMGTab", group, t => w.OnSmgBtnClick(t));
                Tab(screen, "GrenadeTab", group, t => w.OnGrenadeBtnClick(t));
                Set(w, "gunModalsParent", gunModels);
                Set(w, "grenadeModalsParent", grenadeModels);
                Set(w, "gunDescriptionPopup", gunDetails);
                Set(w, "grenadeDescriptionPopup", grenadeDetails);
            });
            // The screen sets its selected items itself, so both start empty.
            Clear(weaponScreen, "currentSelectedItem", "tempSelectedItem");
            // Closes the link between the two screens.
            Set(customization, "weaponScreen", weaponScreen);
        }

        static StoreCharacter StoreCharacterModel(GameObject parent)
        {
            var go = Tagged(parent, "UICharacterModal", Tag.UI_CHARACTER_MODAL);
            // Each accessory field holds one entry: an inactive child named slot plus "Default"
            // (for example "JacketDefault"), with type 0.
            CharacterAccessorieStruct[] Models(string slot) => new[] { new CharacterAccessorieStruct { obj = Child(go, slot + "Default", false), accessoriesType = 0 } };
            return Build<StoreCharacter>(go, s =>
            {
                Set(s, "jackets", Models("Jacket"));
                Set(s, "masks", Models("Mask"));
                // The model turns its own transform.
                Set(s, "modal", go.transform);
            });
        }

        static void CharacterScreens(GameObject characterObject, GameObject outfitObject, StoreCharacter model, GameObject characterModels,
            Camera characterCamera, GameObject characterBackground, GameObject weaponCamera, GameObject characterLight, GameObject weaponLight)
        {
            // The character screen's popup is built before the screen itself.
            Build<CharacterDescriptionPop>(Tagged(characterObject, "CharacterDetail", Tag.CHARACTER_DETAILS));
            Build<CharacterScreen>(characterObject, c =>
            {
                Set(c, "characterScroll", List(characterObject, "CharacterList", "UIPrefabs/CharacterItem"));
                Set(c, "characterModalsParent", characterModels);
                Set(c, "modal", model);
                // Gets the Camera component; the other camera fields get plain objects.
                Set(c, "fullBoayCamear", characterCamera);
                Set(c, "weaponeScreenCamera", weaponCamera);
                Set(c, "characterScreenBGCamera", characterBackground);
                Set(c, "characterLight", characterLight);
                Set(c, "weaponLight", weaponLight);
            });

            Build<CharacterDescriptionPop>(Tagged(outfitObject, "CharacterCustomizationDetail", Tag.CHARACTER_CUSTOMIZATION_DETAILS));
            // One group for the jacket and mask tabs, neither on at first.
            var group = outfitObject.AddComponent<ToggleGroup>();
            Build<CharacterCoistomizationScreen>(outfitObject, c =>
            {
                // Jackets and masks both use the outfit row prefab.
                Set(c, "jacketScroll", List(outfitObject, "JacketList", "UIPrefabs/OutfitItem"));
                Set(c, "maskScroll", List(outfitObject, "MaskList", "UIPrefabs/OutfitItem"));
                Set(c, "armourBtn", Tab(outfitObject, "JacketTab", group, t => c.OnArmourBtnClick(t)));
                Set(c, "maskBtn", Tab(outfitObject, "MaskTab", group, t => c.OnMaskBtnClick(t)));
                // The same StoreCharacter model is used by both character screens.
                Set(c, "modal", model);
                Set(c, "characterModalsParent", characterModels);
                Set(c, "weaponeScreenCamera", weaponCamera);
                Set(c, "characterScreenBGCamera", characterCamera);
                Set(c, "characterLight", characterLight);
                Set(c, "weaponLight", weaponLight);
            });
        }

        /// <summary>The store's item rows and the models Resources.Load finds by the catalogue's paths.</summary>
        static void StorePrefabs()
        {
            // One row prefab per row type; List finds them by these paths.
            ScrollableItemPrefab<GunScrollableItem>("UIPrefabs/GunItem");
            ScrollableItemPrefab<GrenadeScrollableItem>("UIPrefabs/GrenadeItem");
            ScrollableItemPrefab<GunAccessoriesScrollableItem>("UIPrefabs/AccessoryItem");
            ScrollableItemPrefab<CharacterScrollableItem>("UIPrefabs/CharacterItem");
            ScrollableItemPrefab<CharacterCustomizationScrollableItem>("UIPrefabs/OutfitItem");

            // The guns and grenades come from the catalogue that Engine.Read returns.
            var catalogue = Engine.Read<DataManager>();
            foreach (var gun in catalogue.gunList)
                Engine.RegisterPrefab(gun.StoreObjPath(), root => Build<StoreGun>(root, g =>
                {
                    // One inactive model per accessory field, named slot plus kind: "Silencer"
                    // with Suppressor gives "SilencerSuppressor".
                    AccessorieStruct[] Models(string slot, GunAccessories kind) => new[] { new AccessorieStruct { obj = Child(root, slot + kind, false), accessoriesType = kind } };
                    Set(g, "scilencer", Models("Silencer", GunAccessories.Suppressor));
                    Set(g, "scope", Models("Scope", GunAccessories.RedDot));
                    Set(g, "tacDevice", Models("TacDevice", GunAccessories.LaserDot));
                    // Both the parent and the model transform are the prefab's root.
                    g.parent = root;
                    Set(g, "modal", root.transform);
                }));
            foreach (var grenade in catalogue.grenadeList)
                Engine.RegisterPrefab(grenade.StoreObjPath(), root => Build<StoreGrenade>(root, g => g.parent = root));
        }

        static void ScrollableItemPrefab<T>(string path) where T : ScrollableItem
        {
            Engine.RegisterPrefab(path, row =>
            {
                // The Selected child starts hidden.
                var item = Build<T>(row, i => i.selectedImg = Child(row, "Selected", false));
                // Gun rows lose their "gun" field, which the row assigns itself.
                if (item is GunScrollableItem) Clear(item, "gun");
                // Rows are at least 200 wide in the list's layout.
                Engine.AddComponent<LayoutElement>(row, l => l.minWidth = 200);
            });
        }
    }
}
