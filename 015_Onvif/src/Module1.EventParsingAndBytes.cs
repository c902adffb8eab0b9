/*
 * Parses an ONVIF GetEventProperties SOAP reply by walking its topic tree with XPath, turning each
 * topic path that ends in a MessageDescription into a MessageSignature of Source, Key and Data
 * item names. Alongside it sit marshalling helpers that move strings between managed code and
 * native ANSI buffers, and that turn device-address, user-id and HTTP Basic credential values into
 * text and back. Other helpers map transport and stream enums onto a WCF media StreamSetup, and a
 * group of unsafe routines reads and moves a native byte vector through raw field offsets and
 * allocates, rotates and frees its bytes. The last part diffs two XML documents attribute by
 * attribute under one Update element. No state is shared between these methods; the
 * NativeStringGetter helpers must run as construct, then read, then destroy, because the construct
 * call owns an unmanaged allocation until destroy frees it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.XPath;

internal partial class Module1 {
    
    //SOAP responses can contain many different types of EventTopics.
    //Each EventTopic is a class that can contain 0 or more message signatures (XML element names in the body of the Notify message)
    //This parses a SOAP response for a GetEventProperties request, and extracts the message signatures.
    //Message signatures are the path to the XML element in the body of the Notify message.
    internal static unsafe GetEventPropertiesData ReadAndParseGetEventPropertiesResponse(TextReader soapResponseReader, s_DebugEntity* pDbg) {
        // Stays null until the try block runs; on any caught failure the method falls through to
        // the final null return.
        List<MessageSignature> messageSignatureList = null;
        
        try {
            messageSignatureList = new List<MessageSignature>();
            
            // XPathDocument reads the whole reader into memory; malformed XML raises XmlException,
            // which derives from SystemException and so ends in the catch below with a null
            // result.
            var soapXmlDoc = new XPathDocument(soapResponseReader);
            var navigator = soapXmlDoc.CreateNavigator();
            
            // Positions the navigator on the first element, the envelope root, so the namespace
            // manager below is built over the document's name table.
            navigator.MoveToFollowing(XPathNodeType.Element);
            var namespaces = navigator.GetNamespacesInScope(XmlNamespaceScope.All);
            
            // Matching is by namespace URI, so these private prefixes work whatever prefixes the
            // device used in its reply.
            var nsm = new XmlNamespaceManager(navigator.NameTable);
            nsm.AddNamespace("_ns1", "http://www.onvif.org/ver10/events/wsdl");
            nsm.AddNamespace("_tns1", "http://www.onvif.org/ver10/topics");
            nsm.AddNamespace("_tnsitx", "http://www.itxsecurity.com/onvif/event0/topics");
            nsm.AddNamespace("_ns6", "http://docs.oasis-open.org/wsn/b-2");
            var wsntns = "http://docs.oasis-open.org/wsn/t-1";
            nsm.AddNamespace("_ns7", wsntns);
            var nsm8 = "http://www.onvif.org/ver10/schema";
            nsm.AddNamespace("_ns8", nsm8);
            
            //get all the TopicSet objects
            var node = navigator.SelectSingleNode("//_ns7:TopicSet", nsm);
            // The direct children of TopicSet are the root topics; a reply with no TopicSet makes
            // node null, and the resulting exception is caught below so the method returns null.
            var nodeIT = node.Select("./*", nsm);
            
            //for each TopicSet element, get the namespace prefix (e.x.: "tns1" from "http://www.onvif.org/ver10/topics") and followed to collect the EventTopic
            var pending = new List<KeyValuePair<XPathNavigator, List<MessageTopic>>>();
            // Each root topic is queued with an empty parent path; Clone is needed because the
            // iterator reuses one navigator for every item it yields.
            foreach(XPathNavigator top in nodeIT)
            {
                pending.Add(new KeyValuePair<XPathNavigator, List<MessageTopic>>(top.Clone(), new List<MessageTopic>()));
            }
            // The loop bound is read again on each pass, so branches appended during the walk are
            // handled later in this same loop, breadth first.
            for(int i = 0; i < pending.Count; i++)
            {
                XPathNavigator subnav = pending[i].Key;
                //keep following the hierarchy of topics until we reach the end, to get the EventTopic
                var workingNav = subnav;
                // Copies the parent path so sibling branches never share or grow the same list.
                var textList = new List<MessageTopic>(pending[i].Value);
                
                // The descent always follows the first child and queues the other topic children
                // as new branches. For example, Device with children Trigger (topic) and Relay
                // (topic) over MessageDescription yields Device/Trigger now and Device/Relay
                // later.
                do
                {
                    // The current element is appended to the path without checking its own topic
                    // attribute; the start node is therefore always the first step.
                    var text = new MessageTopic(workingNav.NamespaceURI, workingNav.Prefix, workingNav.LocalName);
                    textList.Add(text);
                    bool isFirstChild = true;
                    foreach(XPathNavigator childNav in workingNav.Select("./*"))
                    {
                        // The first child is skipped here because the descent continues into it
                        // below; only its later siblings marked topic="true" in the wsn/t-1
                        // namespace become new branches.
                        if(!isFirstChild && childNav.GetAttribute("topic", wsntns) == "true")
                        {
                            // The branch receives a copy of the path so far, which already
                            // includes the current element.
                            pending.Add(new KeyValuePair<XPathNavigator, List<MessageTopic>>(childNav.Clone(), new List<MessageTopic>(textList)));
                        }
                        isFirstChild = false;
                    }
                    // The descent stops as soon as the first child lacks topic="true"; that child
                    // is expected to be the MessageDescription.
                    workingNav = workingNav.SelectSingleNode("./*");
                }while(workingNav.GetAttribute("topic", wsntns) == "true");
                //go to the next topic in the hierarchy until we get to the EventTopic ('topic' is false or MessageDescription case).
                
                TopicsPath topicsPath = new TopicsPath(textList);
                
                // Only the local name is checked, so a MessageDescription in any namespace is
                // accepted; any other element logs a message, and this path produces no signature.
                if(workingNav.LocalName != "MessageDescription")
                {
                    ODS_BASIC(1, "GetEventPropertiesData::ReadAndParseResponse - No MessageDescription\n", pDbg->time.u_hi, pDbg->time.u_lo, pDbg->hostMachine, (sbyte*)((byte*)pDbg + 12));
                    continue;
                }
                //this is what actually contains the MessageSignatures we want
                var targetNav = workingNav;

                // Only the exact text "true" counts; a missing attribute yields an empty string
                // and therefore false.
                var isProperty = targetNav.GetAttribute("IsProperty", "") == "true";

                //Source Items
                List<string> sourceItemStrings = new List<string>();
                // Collects the Name attribute of each SimpleItem under Source in the ONVIF schema
                // namespace, in document order; an item without Name contributes an empty string.
                var sourceItemIT = targetNav.Select("_ns8:Source/_ns8:SimpleItem", nsm);
                foreach( XPathNavigator sourceNav in sourceItemIT )
                {
                    if( sourceNav != null )
                    {
                        string nameAttr = sourceNav.GetAttribute( "Name", "" );
                        sourceItemStrings.Add( nameAttr );
                    }
                }

                //Key Items
                List<string> keyItemStrings = new List<string>();
                // Key items are gathered the same way as Source items, from the Key element.
                var keyItemIT = targetNav.Select("_ns8:Key/_ns8:SimpleItem", nsm);
                foreach( XPathNavigator sourceNav in keyItemIT )
                {
                    if( sourceNav != null )
                    {
                        string nameAttr = sourceNav.GetAttribute( "Name", "" );
                        keyItemStrings.Add( nameAttr );
                    }
                }

                //Data Items
                List<string> dataItemStrings = new List<string>();
                // Data items are gathered the same way, from the Data element.
                var dataItemIT = targetNav.Select("_ns8:Data/_ns8:SimpleItem", nsm);
                foreach( XPathNavigator sourceNav in dataItemIT )
                {
                    if( sourceNav != null )
                    {
                        string nameAttr = sourceNav.GetAttribute( "Name", "" );
                        dataItemStrings.Add( nameAttr );
                    }
                }
                
                MessageSignature msgSig = new MessageSignature(
                    topicsPath
                    , isProperty
                    , sourceItemStrings // Actual list of strings from above
                    , keyItemStrings    // Actual list of strings from above
                    , dataItemStrings   // Actual list of strings from above
                );

                messageSignatureList.Add( msgSig );
            }

            // A reply that parses but yields no signature returns null, exactly like a failure, so
            // callers cannot tell the two apart.
            if (messageSignatureList.Count > 0)
            {
                return new GetEventPropertiesData(messageSignatureList);
            }
        }
        catch (SystemException e)
        {
            // Catches every SystemException raised while reading or navigating, including XML,
            // XPath and null-reference errors, logs its message and then returns null.
            ODS_BASIC(1, "GetEventPropertiesData::ReadAndParseResponse - Exception:" + e.Message + "\n", pDbg->time.u_hi, pDbg->time.u_lo, pDbg->hostMachine, (sbyte*)((byte*)pDbg + 12));
        }


        return null;
    }
    
    /// <summary>
    /// Reads the whole file as text and hands it to the string-based test; the reader is disposed
    /// only after that call returns.
    /// </summary>
    internal static void TestEventPropertiesSoapResponseFromFile(string responseFileName) {
        using (StreamReader reader = new StreamReader(responseFileName)) {
            string responseStr = reader.ReadToEnd();

            TestEventPropertiesSoapResponseFromString( responseStr );
        }
    }
    
    /// <summary>
    /// Any transport value outside the four listed falls back to UDP, and any stream type other
    /// than multicast falls back to RTP unicast.
    /// </summary>
    internal static OnvifWcfLib.Media.StreamSetup BuildStreamSetup(e_TransportProtocol transportProtocol, e_StreamType streamType)
    {
        OnvifWcfLib.Media.Transport transport = new OnvifWcfLib.Media.Transport();

        switch (transportProtocol)
        {
            case e_TransportProtocol.QS_TransportProtocol_TCP:  //TCP
                transport.Protocol = OnvifWcfLib.Media.TransportProtocol.TCP;
                break;
            case e_TransportProtocol.QS_TransportProtocol_UDP:  //UDP
                transport.Protocol = OnvifWcfLib.Media.TransportProtocol.UDP;
                break;
            case e_TransportProtocol.QS_TransportProtocol_HTTP:  //HTTP
                transport.Protocol = OnvifWcfLib.Media.TransportProtocol.HTTP;
                break;
            case e_TransportProtocol.QS_TransportProtocol_RTSP:  //RTSP
                transport.Protocol = OnvifWcfLib.Media.TransportProtocol.RTSP;
                break;
            default:
                transport.Protocol = OnvifWcfLib.Media.TransportProtocol.UDP;
                break;
        }

        OnvifWcfLib.Media.StreamType streamTypeToUse;
        switch (streamType)
        {
            case e_StreamType.QS_StreamType_RTP_Unicast: // RTP-Unicast
                streamTypeToUse = OnvifWcfLib.Media.StreamType.RTP_Unicast;
                break;
            case e_StreamType.QS_StreamType_RTP_Multicast: // RTP-Multicast
                streamTypeToUse = OnvifWcfLib.Media.StreamType.RTP_Multicast;
                break;
            default:
                streamTypeToUse = OnvifWcfLib.Media.StreamType.RTP_Unicast;
                break;
        }

        OnvifWcfLib.Media.StreamSetup streamSetup = new OnvifWcfLib.Media.StreamSetup();
        streamSetup.Transport = transport;
        streamSetup.Stream = streamTypeToUse;

        return streamSetup;
    }
    
    /// <summary>
    /// Converts to a temporary unmanaged ANSI copy, copies it into the caller's buffer, then frees
    /// the copy.
    /// </summary>
    internal static unsafe void GetNativeString(string managedStr, sbyte* aszStrBuf, int nStrBufSize) {
        //Copy result out into nativeBuffer
        IntPtr nativeBuffer = Marshal.StringToHGlobalAnsi(managedStr);
        sbyte* pNative = (sbyte*) nativeBuffer.ToPointer();
        // The marshaller returns a zero pointer for a null managed string, in which case the
        // caller's buffer is left untouched.
        if (pNative != null) {
            // At most nStrBufSize - 1 characters are copied, leaving room for the terminator; for
            // example, a buffer of 8 holds the first 7 characters of a longer string.
            strncpy_s(aszStrBuf, (uint)nStrBufSize, pNative, (uint)(nStrBufSize - 1));
            
            IntPtr ptrToFree = new IntPtr(pNative);
            Marshal.FreeHGlobal(ptrToFree);
        }
    }

    /// <summary>
    /// U1 marshals the result as a one-byte bool for native callers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ContainsAnyCased(string text, string substring) {
        // Ordinal comparison that ignores case; an empty substring always matches, because IndexOf
        // returns 0 for it.
        return text.IndexOf(substring, StringComparison.OrdinalIgnoreCase) >= 0;
    }

    // Decodes an HTTP Basic authorization header ("Basic " followed by base64 of "userid:password")
    // into the user id and the password.
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool DecodeBasicCredentialsBase64(string basicCredentials, ref string outUser, ref string outPsw) {
        string[] lbc;
        string basicHeaderPrefix = "";
        bool bCredentialsDecodedSuccessfully;

        string basicCredentialsTrimmed = null;
        byte[] targetBuffer=null;
        string tmpStr=null;
        lbc=null;

        basicHeaderPrefix = "Basic ";
        // The prefix match is case-sensitive and requires exactly one space; anything else is
        // rejected with both outputs set to null.
        if (basicCredentials.StartsWith(basicHeaderPrefix))
        {
            basicCredentialsTrimmed = basicCredentials.Substring(basicHeaderPrefix.Length);
            // Invalid base64 throws FormatException, which is not caught here and reaches the
            // caller.
            targetBuffer = Convert.FromBase64String(basicCredentialsTrimmed);
            // ASCII decoding turns any byte above 127 into '?', so non-ASCII user names or
            // passwords come back altered.
            tmpStr = System.Text.Encoding.ASCII.GetString(targetBuffer);
            // Splitting into at most two parts keeps later colons in the password; a decoded
            // "user:pa:ss" gives user "user" and password "pa:ss".
            lbc = tmpStr.Split(new char[] { ':' }, 2);
            // With no colon there is only one part, so decoding fails.
            if (lbc.Length >= 2) {
                outUser=lbc[0];
                outPsw=lbc[1];
                bCredentialsDecodedSuccessfully = true;
            }
            else
            {
                outUser=null;
                outPsw=null;
                bCredentialsDecodedSuccessfully = false;
            }
        }
        else
        {
            outUser=null;
            outPsw=null;
            bCredentialsDecodedSuccessfully = false;
        }

        return bCredentialsDecodedSuccessfully;
    }

    /// <summary>
    /// Stores a newly allocated unmanaged ANSI copy of str in the first pointer-sized field of d;
    /// it stays allocated until DestroyNativeStringGetter frees it.
    /// </summary>
    internal static unsafe NativeStringGetter* ConstructNativeStringGetter(NativeStringGetter* d, string str) {
        IntPtr nativeStr = Marshal.StringToHGlobalAnsi(str);
        *(sbyte**)d = (sbyte*)nativeStr.ToPointer();
        return d;
    }

    internal static unsafe void DestroyNativeStringGetter(NativeStringGetter* d) {
        // Frees the pointer stored by the construct call; it must run only once for each
        // construction.
        IntPtr nativeStr = new IntPtr(*(sbyte**)d);
        Marshal.FreeHGlobal(nativeStr);
    }

    /// <summary>
    /// The pointer returned here is valid only between construction and destruction.
    /// </summary>
    internal static unsafe sbyte* GetNativeStringPointer(NativeStringGetter* d) {
        return *(sbyte**)d;
    }

    internal static unsafe string DeviceAddressToString(s_QS_DeviceAddress* pDevAddr) {
        // Produces "id,ip:port,r1,r2", the layout StringToDeviceAddress parses; the fields cast to
        // uint print unsigned, so DeviceId 7, IPv4 10, Port 80, Random1 -5, Random2 42 gives
        // "7,10:80,-5,42".
        string strDeviceAddress = string.Format("{0},{1}:{2},{3},{4}", pDevAddr->DeviceId, (uint)pDevAddr->IPv4, (uint)pDevAddr->Port, pDevAddr->Random1, (uint)pDevAddr->Random2);
        return strDeviceAddress;
    }

    internal static unsafe void StringToDeviceAddress(string strDeviceAddress, s_QS_DeviceAddress* pDevAddr) {
        // The format has exactly four comma-separated tokens, because the IP and port share the
        // second token, joined by a colon.
        string[] strTokens = strDeviceAddress.Split(new char[] { ',' });
        if( strTokens.Length != 4)
        {
            //ERROR!
            return;
        }
        
        // DeviceId and Random1 are printed signed, so they are parsed back signed; non-numeric
        // text throws FormatException.
        pDevAddr->DeviceId = Convert.ToInt32(strTokens[0]);

        string[] strSecondPhase = strTokens[1].Split(new char[] { ':' });
        // A malformed second token returns after DeviceId has been written, leaving the struct
        // partly updated.
        if( strSecondPhase.Length != 2)
        {
            //ERROR!
            return;
        }
        // Parsing as unsigned and casting back restores values that were negative before ToString
        // printed them as uint.
        pDevAddr->IPv4 = (int)Convert.ToUInt32(strSecondPhase[0]);
        pDevAddr->Port = (int)Convert.ToUInt32(strSecondPhase[1]);

        pDevAddr->Random1 = Convert.ToInt32(strTokens[2]);
        pDevAddr->Random2 = (int)Convert.ToUInt32(strTokens[3]);
    }

    internal static unsafe string UserIdToString(s_QS_UserID* pUserID) {
        // Produces "s1,s2:s3,s4", all four printed as unsigned; StringToUserId splits on the colon
        // first and then on commas.
        string strUserId = string.Format("{0},{1}:{2},{3}", (uint)pUserID->SessionId1, (uint)pUserID->SessionId2, (uint)pUserID->SessionId3, (uint)pUserID->SessionId4);
        return strUserId;
    }

    internal static unsafe void StringToUserId(string sUserId, s_QS_UserID* pUserID) {
        string[] sFirstSplitUserId = sUserId.Split(new char[]{':'});

        // Each malformed part returns at once, so fields set by earlier parts stay written; a bad
        // second pair, for example, leaves SessionId1 and SessionId2 already updated.
        if( sFirstSplitUserId.Length != 2 ) {
            return;
        }

        string[] sSecondSplitUserId0 = sFirstSplitUserId[0].Split(new char[]{','});
        if( sSecondSplitUserId0.Length != 2 ) {
            return;
        }
        pUserID->SessionId1 = (int)Convert.ToUInt32(sSecondSplitUserId0[0]);
        pUserID->SessionId2 = (int)Convert.ToUInt32(sSecondSplitUserId0[1]);

        string[] sSecondSplitUserId1 = sFirstSplitUserId[1].Split(new char[]{','});
        if( sSecondSplitUserId1.Length != 2 ) {
            return;
        }
        pUserID->SessionId3 = (int)Convert.ToUInt32(sSecondSplitUserId1[0]);
        pUserID->SessionId4 = (int)Convert.ToUInt32(sSecondSplitUserId1[1]);
    }

    /// <summary>
    /// Moves the buffer from _Right into d by copying the three pointer fields at byte offsets 4, 8
    /// and 12 and then zeroing them in _Right, so only d owns the storage afterwards; dmx runs on
    /// both container bases before the copy.
    /// </summary>
    internal static unsafe void MoveVectorStorage(std.uu* d, std.uu* _Right) {
        dmx((std._Container_base12*)d, (std._Container_base12*)_Right);
        *(int*)((byte*)d + 4) = *(int*)((byte*)_Right + 4) /* d->_Myfirst = _Right->_Myfirst */;
        *(int*)((byte*)d + 8) = *(int*)((byte*)_Right + 8) /* d->_Mylast = _Right->_Mylast */;
        *(int*)((byte*)d + 12) = *(int*)((byte*)_Right + 12) /* d->_Myend = _Right->_Myend */;
        *(int*)((byte*)_Right + 4) = 0 /* _Right->_Myfirst = 0 */;
        *(int*)((byte*)_Right + 8) = 0 /* _Right->_Mylast = 0 */;
        *(int*)((byte*)_Right + 12) = 0 /* _Right->_Myend = 0 */;
    }

    internal static unsafe std.uy* SelectAllocatorOnCopy(std.uv* d, std.uy* e) {
        // The source allocator d is ignored; the copy gets a freshly constructed allocator.
        ConstructAllocator(e);
        return e;
    }

    internal static unsafe void DestroyContainer(std.vb* d) {
        dli((std._Container_base12*)d);
    }

    internal static unsafe std.uy* ConstructAllocator(std.uy* d) {
        ConstructBaseAllocator((std.uw*)d);
        return d;
    }

    internal static unsafe void DeallocateBytes(std.uy* d, byte* _Ptr, uint _Count) {
        DeallocateBaseBytes((std.uw*)d, _Ptr, _Count);
    }

    /// <summary>
    /// The allocator holds no state, so construction just returns the same pointer.
    /// </summary>
    internal static unsafe std.uw* ConstructBaseAllocator(std.uw* d) {
        return d;
    }

    internal static unsafe void DeallocateBaseBytes(std.uw* d, byte* _Ptr, uint count) {
        // The count is ignored; memory is released with @delete, matching the @new used in
        // AllocateRawBytes.
        @delete((void*)_Ptr);
    }

    internal static unsafe std.uu* MoveVector(std.uu* _Arg) {
        return _Arg;
    }

    internal static unsafe void DestroyByteRange(byte* _First, byte* _Last, std.uy* _Al) {
        std._Scalar_ptr_iterator_tag category = GetPointerCategory(_First, _Last);
        DestroyByteRange(_First, _Last, _Al, category);
    }

    internal static unsafe std._Scalar_ptr_iterator_tag GetPointerCategory(byte* first, byte* last) {
        std._Scalar_ptr_iterator_tag category = default(std._Scalar_ptr_iterator_tag);
        return category;
    }

    /// <summary>
    /// Byte elements have no destructor, so destroying a range does no work.
    /// </summary>
    internal static unsafe void DestroyByteRange(byte* _First, byte* _Last, std.uy* _Al, std._Scalar_ptr_iterator_tag category) {
    }

    internal static unsafe void DestroyIterator(std.vc* d) {
        DestroyConstIterator((std.vd*)d);
    }

    internal static unsafe void DestroyConstIterator(std.vd* d) {
        DestroyIteratorBase((std.ve*)d);
    }

    [SpecialName]
    internal static unsafe std.ve* ConstructIteratorBase(std.ve* d, std.ve* other) {
        bda((std._Iterator_base12*)d, (std._Iterator_base12*)other);
        return d;
    }

    internal static unsafe void DestroyIteratorBase(std.ve* d) {
        bdc((std._Iterator_base12*)d);
    }

    internal static unsafe std.vc* ConstructIterator(std.vc* d, byte* _Parg, std._Container_base12* _Pvector) {
        dgt((std.vd*)d, _Parg, _Pvector);
        return d;
    }

    internal static unsafe std.ve* ConstructIteratorBase(std.ve* d) {
        bda((std._Iterator_base12*)d);
        return d;
    }

    [SpecialName]
    internal static unsafe std.vc* ConstructIterator(std.vc* d, std.vc* other) {
        dgt((std.vd*)d, (std.vd*)other);
        return d;
    }

    internal static unsafe std.vc* AdvanceIterator(std.vc* d, int _Off) {
        dhc((std.vd*)d, _Off);
        return d;
    }

    internal static unsafe uint GetUnusedCapacity(std.uu* d) {
        // All three size helpers subtract the first, last and end pointers stored at offsets 4, 8
        // and 12; with first 100, last 130 and end 160, this gives 30 unused bytes, GetSize gives
        // 30 and GetCapacity gives 60.
        uint _Res = (uint)(*(int*)((byte*)d + 12) - *(int*)((byte*)d + 8));
        return _Res;
    }

    internal static unsafe uint GetSize(std.uu* d) {
        uint _Res = (uint)(*(int*)((byte*)d + 8) - *(int*)((byte*)d + 4));
        return _Res;
    }

    internal static unsafe uint CalculateGrowth(std.uu* d, uint _Count) {
        uint _Max = GetCapacity(d);
        // Arithmetic is unsigned; when dhh(d) minus half the capacity is below the capacity,
        // growth is 0, otherwise it is 1.5 times the capacity, so capacity 10 gives 15.
        uint _Capacity = (uint)((dhh(d) - _Max / 2 < _Max) ? 0 : (_Max + _Max / 2));
        // The result is never below the requested count; with capacity 10 and count 20, growth
        // becomes 20.
        if (_Capacity < _Count) {
            _Capacity = _Count;
        }
        return _Capacity;
    }

    internal static unsafe byte* AllocateBytes(std.uy* d, uint _Count) {
        return AllocateBaseBytes((std.uw*)d, _Count);
    }

    internal static unsafe uint GetCapacity(std.uu* d) {
        uint _Res = (uint)(*(int*)((byte*)d + 12) - *(int*)((byte*)d + 4));
        return _Res;
    }

    internal static unsafe byte* AllocateBaseBytes(std.uw* d, uint _Count) {
        byte* _Ptr = AllocateRawBytes(_Count, null);
        return _Ptr;
    }

    internal static unsafe uint GetMaxSize(std.uy* d) {
        uint _Res = GetAllocatorMaxSize((std.uw*)d);
        return _Res;
    }

    internal static unsafe uint GetAllocatorMaxSize(std.uw* _Al) {
        uint _Ret = GetBaseMaxSize(_Al);
        return _Ret;
    }

    internal static unsafe uint GetBaseMaxSize(std.uw* d) {
        uint _Res = uint.MaxValue;
        return _Res;
    }

    internal static unsafe byte* AllocateRawBytes(uint _Count, byte* hint) {
        void* _Ptr = null;
        // A zero count allocates nothing and returns null; a failed @new hands control to dls.
        if (_Count != 0) {
            if (_Count <= uint.MaxValue) {
                _Ptr = @new(_Count);
            }
            if (_Ptr == null) {
                dls();
            }
        }
        return (byte*)(_Ptr);
    }

    internal static unsafe byte* UninitializedMoveBytes(byte* _First, byte* _Last, byte* _Dest, std.uy* _Al) {
        std._Scalar_ptr_iterator_tag category = GetPointerCategory(_First, _Dest);
        byte* retValue;
        retValue = dij(_First, _Last, _Dest, _Al, GetValueTypeTag(_First), category);
        return retValue;
    }

    internal static unsafe byte* UninitializedCopyBytes(byte* _First, byte* _Last, byte* _Dest, std.uy* _Al) {
        std._Scalar_ptr_iterator_tag category = GetCopyCategory(_First, _Dest);
        byte* retValue;
        retValue = dik(_First, _Last, _Dest, _Al, category);
        return retValue;
    }

    internal static unsafe byte* UnwrapIterator(byte* _Src) {
        return _Src;
    }

    internal static unsafe void RotateRange(byte* _First, byte* _Mid, byte* _Last, std.random_access_iterator_tag tag) {
        RotateBytes(_First, _Mid, _Last, GetDistanceTypeTag(_First), GetValueTypeTag(_First));
    }

    /// <summary>
    /// The tag pointers carry no data and are always null; they only select an overload by type.
    /// </summary>
    internal static unsafe byte* GetValueTypeTag(byte* iterator) {
        byte* retValue = null;
        return retValue;
    }

    internal static unsafe std._Scalar_ptr_iterator_tag GetCopyCategory(byte* first, byte* dest) {
        std._Scalar_ptr_iterator_tag category = default(std._Scalar_ptr_iterator_tag);
        return category;
    }

    internal static unsafe int* GetDistanceTypeTag(byte* iterator) {
        int* retValue = null;
        return retValue;
    }

    /// <summary>
    /// Rotates the range so _Mid becomes the first byte, moving each cycle by swaps; the distance
    /// and value tags are ignored.
    /// </summary>
    internal static unsafe void RotateBytes(byte* _First, byte* _Mid, byte* _Last, int* distanceTag, byte* valueTag) {
        int _Shift = (int)(_Mid - _First);
        int _Usedepth = (int)(_Last - _First);
        int _Gcd = _Shift;
        // Euclid's algorithm leaves the gcd of the shift and the length in _Usedepth, which is the
        // number of independent cycles; for "ABCDEF" with _Mid at index 2 that is gcd(2, 6) = 2.
        while (_Gcd != 0) {
            int _Rem = _Usedepth % _Gcd;
            _Usedepth = _Gcd;
            _Gcd = _Rem;
        }
        // A zero shift gives a gcd equal to the length, and the rotation is skipped as a no-op.
        if (_Usedepth < _Last - _First) {
            byte* _Prev;
            byte* _Target;
            byte* _Holefill;
            // For the same example, the cycle at index 2 visits 4 and 0, giving CBEDAF, and the
            // cycle at 1 visits 3 and 5, giving CDEFAB; index 0 is reached inside a cycle, so the
            // loop stops before depth 0.
            for (; 0 < _Usedepth; --_Usedepth) {
                _Prev = _First + _Usedepth;
                _Holefill = _Prev;
                _Target = (_Holefill + _Shift == _Last) ? _First : _Holefill + _Shift;
                while (true) {
                    SwapBytes(_Holefill, _Target);
                    _Holefill = _Target;
                    // Steps forward by the shift and wraps past _Last back to _First; each cycle
                    // ends when it returns to its starting slot.
                    _Target = (_Shift < _Last - _Target)
                        ? _Target + _Shift
                        : _First + (_Shift - (_Last - _Target));
                    if (_Target == _Prev) {
                        break;
                    }
                }
            }
        }
    }

    internal static unsafe void AdvancePointer(byte** _Where, int _Off, std.random_access_iterator_tag tag) {
        (*_Where) += _Off;
    }

    internal static unsafe void SwapBytes(byte* _Left, byte* _Right) {
        dir(_Left, _Right);
    }

    internal static unsafe byte* UnwrapPointer(byte* _Arg) {
        return _Arg;
    }
    
    internal static XmlDocument GetXmlDocDifference(XmlDocument docOld, XmlDocument docNew)
    {
        XmlElement rootOld = docOld.DocumentElement;
        XmlElement rootNew = docNew.DocumentElement;

        XmlDocument xmlDiffDocument = new XmlDocument();

        List<XmlNode> differences = null;
        // Roots with the same name are compared attribute by attribute and then by children;
        // otherwise the document child lists go straight to dix.
        if(rootOld.Name == rootNew.Name)
        {
            differences = compareNodes(rootOld, rootNew, xmlDiffDocument);
        }
        else
        {
            differences = dix(docOld.ChildNodes, docNew.ChildNodes, xmlDiffDocument);
        }

        // Every difference node is created through xmlDiffDocument, which AppendChild requires,
        // since nodes from another document cannot be attached here.
        XmlNode rootUpdate = xmlDiffDocument.CreateElement("Update");
        xmlDiffDocument.AppendChild(rootUpdate);
        
        foreach( XmlNode diff in differences )
        {
            rootUpdate.AppendChild(diff);
        }

        return xmlDiffDocument;
    }
    internal static List<XmlNode> GetNodesOfType(XmlNodeList nodeList, XmlNodeType nodeType)
    {
        List<XmlNode> nodesFound = new List<XmlNode>();
        // Keeps the input order and filters on node type alone.
        foreach (XmlNode node in nodeList)
        {
            if (node.NodeType == nodeType)
            {
                nodesFound.Add(node);
            }
        }

        return nodesFound;
    }

    internal static List<XmlNode> FilterNodesByName(List<XmlNode> nodeList, string nodeName)
    {
        List<XmlNode> nodesFound = new List<XmlNode>();

        foreach (XmlNode node in nodeList)
        {
            // The comparison is ordinal and case-sensitive on the qualified name, so the prefix
            // must match too.
            if (node.Name != null && node.Name.Equals(nodeName))
            {
                nodesFound.Add(node);
            }
        }

        return nodesFound;
    }
    
    internal static List<XmlNode> compareNodes(XmlNode node1, XmlNode node2, XmlDocument diffDoc) 
    { 
        List<XmlNode> attrDifferences = new List<XmlNode>();
        
        List<XmlNode> childDifferences = null;       
		
		// Attribute differences come first in the result, followed by whatever dix reports for the
		// child lists.
		List<XmlNode> attrs = compareAttributes(node1.Attributes, node2.Attributes, diffDoc);
		attrDifferences.AddRange(attrs);
        
		childDifferences = dix(node1.ChildNodes, node2.ChildNodes, diffDoc);
        attrDifferences.AddRange(childDifferences);
		
		return attrDifferences;
    } 
    
    internal static List<XmlNode> compareAttributes(XmlAttributeCollection attrs1, XmlAttributeCollection attrs2, XmlDocument diffDoc) {        
        List<string> attr1AttrNames = new List<string>();
        // Attributes are matched by qualified name, so the same local name under a different
        // prefix counts as removed plus added.
        foreach( XmlAttribute attr in attrs1 )
        {
            attr1AttrNames.Add(attr.Name);
        }
        
        List<string> attr2AttrNames = new List<string>();
        foreach( XmlAttribute attr in attrs2 )
        {
            attr2AttrNames.Add(attr.Name);
        }
        
        List<XmlAttribute> addedAttrs = new List<XmlAttribute>();
        foreach( XmlAttribute attr in attrs2 )
        {
            if (!attr1AttrNames.Contains(attr.Name))
            {
                addedAttrs.Add(attr);
            }
        }
        
        List<XmlAttribute> removedAttrs = new List<XmlAttribute>();
        List<MyPair<XmlAttribute, XmlAttribute>> diffAttrs = new List<MyPair<XmlAttribute, XmlAttribute>>();
        // A name found in both collections with a different value becomes an old and new pair; a
        // name found only in the old collection counts as removed.
        foreach( XmlAttribute attr1 in attrs1)
        {
            if (attr2AttrNames.Contains(attr1.Name))
            {
                foreach(XmlAttribute attr2 in attrs2)
                {
                    if(attr2.Name == attr1.Name)
                    {
                        if(attr2.Value != attr1.Value)
                        {
                            diffAttrs.Add(new MyPair<XmlAttribute, XmlAttribute>(attr1, attr2));
                        }   
                    } 
                }
            }
            else
            {
                removedAttrs.Add(attr1);
            }            
        }
        
        // Emits up to three elements, in the order AddedAttrs, RemovedAttrs, ChangedAttrs, and
        // only for categories that are non-empty; old a="1" b="2" against new b="3" c="4" gives
        // AddedAttrs c="4", RemovedAttrs a="1", and a b element with Old="2" and New="3".
        List<XmlNode> diffs = new List<XmlNode>();
        if (addedAttrs.Count > 0)
        {
            XmlElement addsElement = diffDoc.CreateElement("AddedAttrs");
            foreach (XmlAttribute attr in addedAttrs)
            {
                addsElement.SetAttribute(attr.Name, attr.Value);
            }
            diffs.Add(addsElement);
        }
        
        if (removedAttrs.Count > 0)
        {
            XmlElement removesElement = diffDoc.CreateElement("RemovedAttrs");
            foreach (XmlAttribute attr in removedAttrs)
            {
                removesElement.SetAttribute(attr.Name, attr.Value);
            }
            diffs.Add(removesElement);
        }
        
        if (diffAttrs.Count > 0)
        {
            XmlElement valChangesElement = diffDoc.CreateElement("ChangedAttrs");
            foreach (MyPair<XmlAttribute, XmlAttribute> diff in diffAttrs)
            {
                // Each changed attribute becomes a child element named after the attribute,
                // holding its old and new values.
                XmlElement changeElement = diffDoc.CreateElement(diff.First.Name);
                changeElement.SetAttribute("Old", diff.First.Value);
                changeElement.SetAttribute("New", diff.Second.Value);
                valChangesElement.AppendChild(changeElement);
            }
            diffs.Add(valChangesElement);
        }
        
        // Identical attribute sets return an empty list, and the caller adds nothing.
        return diffs;
    } 
}
