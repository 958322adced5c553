/*
 * Plugs the toolbox into the shell GUI by building or reusing a tree view over the
 * application-level toolbox, wiring its item handlers and callbacks, and docking it on the left.
 * It also listens for toolbox changes so that removed script files have their open views closed.
 * Deactivation undoes the subscription and the docking and drops the view, so the next activation
 * builds a fresh one. A companion property class exposes a toolbox item's name and description,
 * read-only, to the property grid, registered through GetPropertyInfos.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using DelftTools.Controls;
using DelftTools.Shell.Core;
using DelftTools.Shell.Gui;
using DelftTools.Utils;
using DelftTools.Utils.Collections;
using DeltaShell.Plugins.Scripting;
using DeltaShell.Plugins.Scripting.Gui.Forms;
using DeltaShell.Plugins.Toolbox.Entities;
using DeltaShell.Plugins.Toolbox.Gui.Handlers;
using DeltaShell.Plugins.Toolbox.Gui.Properties;
using DeltaShell.Plugins.Toolbox.Gui.Views;
using DeltaShell.Plugins.Toolbox.Handlers;
using Mono.Addins;

namespace DeltaShell.Plugins.Toolbox.Gui
{
    [Extension(typeof(IPlugin))]
    public class ToolboxGuiPlugin : GuiPlugin
    {
        public override string Name
        {
            get { return "Toolbox (UI)"; }
        }

        public override string DisplayName
        {
            get { return Resources.ToolboxGuiPlugin_DisplayName_Delta_Shell_Toolbox_Plugin__UI_; }
        }

        public override string Description
        {
            get { return Resources.ToolboxGuiPlugin_Description_Delta_Shell_Toolbox_Plugin__UI_; }
        }
        
        public override string Version
        {
            // The version is read from the executing assembly's metadata rather than kept as a
            // constant.
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        public override string FileFormatVersion
        {
            get { return "1.1.0.0"; }
        }

        public override DelftTools.Shell.Gui.Forms.IRibbonCommandHandler RibbonCommandHandler
        {
            // A new Ribbon instance is returned on every read of this property.
            get { return new Ribbon(); }
        }

        public ToolboxTreeView ToolboxTreeView { get; private set; }

        public override void Activate()
        {
            base.Activate();
            // The view is built and docked before the collection subscription, so removal handling
            // always has a GUI to close views in.
            AddToolbox();
            
            ToolboxApplicationPlugin.Toolbox.CollectionChanged += ToolboxCollectionChanged;
        }

        public override void Deactivate()
        {
            base.Deactivate();
            // This mirrors the subscription in Activate; without it, each reactivation would add
            // one more handler.
            ToolboxApplicationPlugin.Toolbox.CollectionChanged -= ToolboxCollectionChanged;
            Gui.ToolWindowViews.Remove(ToolboxTreeView);
            // Clearing the reference makes the next AddToolbox construct a new view instead of
            // re-docking this one.
            ToolboxTreeView = null;
        }

        public void AddToolbox()
        {
            // Handlers and callbacks are attached only when a view is constructed, so a reused,
            // undisposed view keeps the ones it already has.
            if (ToolboxTreeView == null || ToolboxTreeView.IsDisposed)
            {
                ToolboxTreeView = new ToolboxTreeView
                {
                    Toolbox = ToolboxApplicationPlugin.Toolbox,
                    Text = Resources.ToolboxGuiPlugin_AddToolbox_Toolbox,
                    OpenViewFor = (sf, sm) =>
                    {
                        // The code relies on the opened view becoming the active document view; if
                        // the active view is not a ScriptingView, the path, scroll position and
                        // tooltip are left unset. The member argument is optional and only adds
                        // scrolling to its line.
                        Gui.DocumentViewsResolver.OpenViewForData(sf.Script, typeof(ScriptingView), false);

                        var scriptingView = Gui.DocumentViews.ActiveView as ScriptingView;
                        if (scriptingView == null)
                        {
                            return;
                        }

                        scriptingView.Path = sf.Path;
                        if (sm != null)
                        {
                            scriptingView.ScrollToLine(sm.LineNumber);
                        }

                        Gui.DocumentViews.SetTooltip(scriptingView, sf.Path);
                    },
                    
                    SetToolboxScriptingFolder = folder =>
                    {
                        // The old root is read and removed before ChangeScriptingFolder runs, so
                        // the runner's search paths swap the previous folder for the new one.
                        Gui.Application.ScriptRunner.RemoveAdditionalSearchPath(ToolboxApplicationPlugin.Toolbox.ScriptingRootDirectory);

                        ToolboxApplicationPlugin.ChangeScriptingFolder(folder);

                        Gui.Application.ScriptRunner.AddAdditionalSearchPath(folder);
                    }
                };

                ToolboxTreeView.Handlers.Add(new ToolboxItemDataItemInfoHandler() {Application = Gui.Application});
                ToolboxTreeView.Handlers.Add(new ToolboxItemModelInfoHandler() {Application = Gui.Application});

                // The edit handler is kept in a local so that both add-script handlers can open a
                // newly created script in the editor through its Activate.
                var editFileHandler = new ToolboxItemScriptFileEditHandler() {Gui = Gui};
                ToolboxTreeView.Handlers.Add(editFileHandler);
                ToolboxTreeView.Handlers.Add(new ToolboxItemScriptFileRunHandler() {Application = Gui.Application});
                ToolboxTreeView.Handlers.Add(new ToolboxItemScriptFileInsertCodeHandler() {Gui = Gui});
                // The same import handler type is registered twice, once without an alias and once
                // with one, giving two separate actions.
                ToolboxTreeView.Handlers.Add(new ToolboxItemScriptFileAddAsImportHandler() {Gui = Gui, UseAlias = false});
                ToolboxTreeView.Handlers.Add(new ToolboxItemScriptFileAddAsImportHandler() {Gui = Gui, UseAlias = true});
                ToolboxTreeView.Handlers.Add(new ToolboxItemScriptingFolderOpenInWinExplorer());
                ToolboxTreeView.Handlers.Add(new ToolboxItemScriptingFolderAddNewFolderHandler());
                ToolboxTreeView.Handlers.Add(new ToolboxItemScriptingFolderAddNewScriptHandler
                {OnScriptFileAdded = s => editFileHandler.Activate(s)});
                ToolboxTreeView.Handlers.Add(new ToolboxItemScriptingFolderAddNewScriptFromExistingHandler
                {OnScriptFileAdded = s => editFileHandler.Activate(s)});

                ToolboxTreeView.Handlers.Add(new ToolboxItemScriptingFolderAddAsImportHandler { Gui = Gui, UseAlias = false });
                ToolboxTreeView.Handlers.Add(new ToolboxItemScriptingFolderAddAsImportHandler { Gui = Gui, UseAlias = true });
                ToolboxTreeView.Handlers.Add(new ToolboxItemScriptingFolderFindInFolder { ToolboxTreeView = ToolboxTreeView });

                // Script summaries for the tree are produced by the scripting plugin's static
                // method.
                ToolboxTreeView.GetScriptSummary = ScriptingApplicationPlugin.GetScriptSummary;
            }

            //don't add if we already have it
            if (!Gui.ToolWindowViews.Contains(ToolboxTreeView))
            {
                Gui.ToolWindowViews.Add(ToolboxTreeView, ViewLocation.Left);

                // This handler is attached only when the view is newly docked, so calling
                // AddToolbox again while it is docked adds no second handler. Each selection
                // change pushes the node's Tag as the GUI selection.
                ToolboxTreeView.TreeView.SelectedNodeChanged +=
                    (s, e) => { Gui.Selection = ToolboxTreeView.TreeView.SelectedNode.Tag; };
            }
        }

        public override IEnumerable<PropertyInfo> GetPropertyInfos()
        {
            // This maps every ToolboxItem to ToolboxItemProperties for display in the property
            // grid.
            yield return new PropertyInfo
            {
                ObjectType = typeof (ToolboxItem),
                PropertyType = typeof (ToolboxItemProperties)
            };
        }

        private void ToolboxCollectionChanged(object sender, NotifyCollectionChangingEventArgs e)
        {
            var toolboxItem = e.Item as ToolboxItemScriptFile;

            // Only removals of script files matter; additions, other actions and other item types
            // are ignored.
            if(e.Action != NotifyCollectionChangeAction.Remove || toolboxItem == null) return;

            Gui.DocumentViewsResolver.CloseAllViewsFor(toolboxItem.Script); //close the view for this script
        }
    }

    [ResourcesDisplayName(typeof(Resources), "DisplayName_Toolbox")]
    public class ToolboxItemProperties : ObjectProperties<ToolboxItem>
    {
        [ResourcesCategory(typeof(Resources), "Category_General")]
        [ResourcesDisplayName(typeof(Resources), "DisplayName_Name")]
        public string Name
        {
            // data is the wrapped ToolboxItem supplied by the ObjectProperties base class.
            get { return data.Name; }
        }

        [ResourcesCategory(typeof(Resources), "Category_General")]
        [ResourcesDisplayName(typeof(Resources), "DisplayName_Description")]
        public string Description
        {
            get { return data.Description; }
        }
    }
}
