/*
 * Checks the tree controller and the synchronous site against fixed sample data. The first two
 * tests build a CvnTreeController with no session. They check its root and children, lookups by
 * device address and by unique ID, and the order of its walks. The last two log in through
 * Session, connect a CvnSyncSite, and either read its device map, databases and drives or fail to
 * connect. Each test disposes what it creates in using blocks, so Session's Dispose terminates the
 * recorder before disposing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DalvaTo;
using Xunit;

namespace DalvaTo.Tests
{
    public class TreeAndSiteTests
    {
        [Fact]
        public void TreeHoldsNucleusSitesAndDevices()
        {
            using (var tree = new CvnTreeController(false))
            {
                CvnTreeItem root = tree.RootItem;
                Assert.IsType<CvnNucleusTreeItem>(root);
                Assert.Equal("Nucleus", root.Name);
                // The children are compared in order, so the same names in another order fail
                // here.
                Assert.Equal(new[] { "Site North", "Site South", "Control room PC-RX" }, root.Children.Select(c => c.Name).ToArray());

                // The address is matched in full: site type, site ID, device type and device
                // number. gate is the receiver of Equals, so the predicate never calls a method on
                // an item's own DeviceAddress.
                var gate = new MqsDeviceAddress(new MqsSiteType(1014u), new MqsSiteID(100, 1), MqsDeviceType.Camera, 1);
                CvnTreeItem found = TreeUtil.SearchTreeItem(root, item => gate.Equals(item.DeviceAddress));
                var device = Assert.IsType<CvnDeviceTreeItem>(found);
                Assert.Equal("North gate", device.Name);
                Assert.True(device.IsPtz());
                Assert.Equal("1.1", device.SecondaryID);

                // The parent found by unique ID is the direct parent, the site, not the nucleus
                // above it.
                Assert.Equal("Site North", tree.SearchParentTreeItem(device.UniqueID).Name);
                Assert.Equal(device.UniqueID, tree.SearchTreeItem(device.UniqueID).UniqueID);
                // The range walks the base item first, then each child's range in turn.
                string[] range = TreeUtil.GetTreeContentItems(root).Select(i => i.Name).ToArray();
                // Sixteen entries in all. C:\ appears twice because both sites have a drive with
                // that path, so the range lists items, not distinct names.
                Assert.Equal(new[] { "Nucleus", "Site North", "North gate", "North parking", "North lobby microphone", "NorthDB", "C:\\", "D:\\",
                    "Site South", "South entrance", "South exit", "SouthDB", "C:\\", "Control room PC-RX", "Wall left", "Wall right" }, range);

                CvnTreeItem south = root.Children.ElementAt(1);
                // Once the south site is the root, lookups by ID cover only its subtree, so the
                // north device is no longer found.
                Assert.Equal(MqsResult.OK, tree.SetRootItem(south));
                Assert.Equal("Site South", tree.RootItem.Name);
                Assert.Null(tree.SearchTreeItem(device.UniqueID));
            }
        }

        [Fact]
        public void DescendantWalkGivesEachItemOnce()
        {
            using (var tree = new CvnTreeController(false))
            {
                // The enumerator type is internal. It is fetched by name from the library's
                // assembly and built by reflection, with the base item as its constructor
                // argument.
                var type = typeof(TreeUtil).Assembly.GetType("DalvaTo.TreeItemRangeEnumerator0");
                // Advanced without reading Current, the walk still enters each child's descendants.
                var unread = (IEnumerator<CvnTreeItem>)Activator.CreateInstance(type, tree.RootItem);
                int count = 0;
                while (unread.MoveNext()) count++;
                // 15 is the 16 items of the full range less the base item, which this enumerator
                // does not yield.
                Assert.Equal(15, count);
                // Current read twice at each position gives one item, in the range's order without the base.
                var read = (IEnumerator<CvnTreeItem>)Activator.CreateInstance(type, tree.RootItem);
                var ids = new List<uint>();
                // Reading Current twice at each step must give the same item, so reading it must
                // not move the walk on.
                while (read.MoveNext()) { ids.Add(read.Current.UniqueID); Assert.Equal(ids.Last(), read.Current.UniqueID); }
                // Both sequences are compared by unique ID, which also checks that no item is
                // repeated or dropped.
                Assert.Equal(TreeUtil.GetTreeContentItems(tree.RootItem).Skip(1).Select(i => i.UniqueID), ids);
            }
        }

        [Fact]
        public void SiteDeviceMapDatabasesAndDrives()
        {
            using (var session = Session.LoggedIn())
            using (var site = new CvnSyncSite(session.Recorder))
            {
                // The site type and ID match Site North in the tree tests.
                Assert.Equal(MqsResult.OK, site.Connect(new MqsSiteType(1014u), new MqsSiteID(100, 1), System.Net.IPAddress.Loopback));
                Assert.Equal(Status.On, site.GetConnectionStatus());

                var map = site.GetSiteDeviceMap();
                Assert.Equal(MqsResult.OK, map.Result);
                Assert.Equal(new MqsSiteID(100, 1), map.Data.siteID);
                Assert.Equal(new MqsSiteType(1014u), map.Data.siteType);
                Assert.Equal(new[] { "North gate", "North parking", "North lobby microphone" }, map.Data.devices.Select(d => d.name).ToArray());
                Assert.True(map.Data.devices[0].isPtz);
                Assert.Equal(MqsDeviceType.Microphone, map.Data.devices[2].devAddr.deviceType);

                var dbs = site.GetListOfDbs();
                Assert.Equal("NorthDB", Assert.Single(dbs.Data).name);

                var drives = site.GetListOfDrives(true);
                Assert.Equal(MqsResult.OK, drives.Result);
                Assert.Equal(new[] { "C:\\", "D:\\" }, drives.Data.Select(d => d.drivePath).ToArray());
                Assert.Equal(new[] { "D:\\VNData\\NorthDB" }, drives.Data[1].dbFolders);
                Assert.Equal("D:\\", site.GetSingleDriveInfo("D:\\", false).Data.drivePath);
                // An unknown drive path leaves Data null; only Data is checked here, not Result.
                Assert.Null(site.GetSingleDriveInfo("E:\\", false).Data);
                Assert.Equal(MqsResult.OK, site.Disconnect());
            }
        }

        [Fact]
        public void ConnectingToAnUnknownSiteFails()
        {
            using (var session = Session.LoggedIn())
            using (var site = new CvnSyncSite(session.Recorder))
            {
                // No site with ID (100-series 300, 1) of this type is known, so Connect reports
                // NotFound even with a null address.
                Assert.Equal(MqsResult.NotFound, site.Connect(new MqsSiteType(1014u), new MqsSiteID(300, 1), null));
                // Requests on a site that is not connected are not served.
                Assert.Equal(MqsResult.NotReady, site.GetListOfDbs().Result);
            }
        }
    }
}
