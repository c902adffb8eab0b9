namespace DalvaTo
{
	
	// NOTE:
	// Frame flags are sent with asycronuous frames. Asyncronuous frames can be one of
	// event frames, notification frames, storyboard frames, and in future watermark frames.
	// The DalvaTo sends this flags to inform the application about the following cases:
	// MqsFrameFlags:ChangeWithMuseumSearch informs the application that a Event Frame
	// has changed in the museum search list it belongs to. When searchType in the MqsNotificationParameters
	// include an museum search type, frames recorded by cameras will send this flag to inform
	// about new frames in the search list. The search parameters can be found in the member
	// bookmarkSearchListParameters in the struct MqsNotificationFrame. This flag is also set
	// in event frames so museum search can be initialized directly from the event frame itself.
	// MqsFrameFlags:HasAuthentication informs the application that the bookmark information
	// in this frame is security protected. A security message must be added to the database before this frame
	// can be saved.
    //
	// Notification frames are only send to the application when the application has registered for notification
	// using QS_NotifyOnEvents. All other frame types are always fetched and send to the application.
	// Notification frames are high priority frames
	// The DalvaTo library creates threads for every search engine found on sites
	// controlled by the application. There are maximum four threads per medias station search
	// server, and these threads row frames between them and deliver these frames to the callback
	// This leads to the order of delivered frames might be different from the
	// sent order, depending on prioritization of the frames.
    internal static class FrameFlagsBuilder
    {
        // REQUIRED:
        // Normalize by masking out the used bits
        public static MqsFrameFlags Normalize(MqsFrameFlags value) 
		{           
            // Only these five bits are kept. Any other bits from native are cleared.
            MqsFrameFlags usedBits = MqsFrameFlags.ChangeWithMuseumSearch |                        
                                     MqsFrameFlags.HasAuthentication |                      
                                     MqsFrameFlags.GoodAuthentication |                     
                                     MqsFrameFlags.BadAuthentication |                      
                                     MqsFrameFlags.MissingAuthentication;
            MqsFrameFlags nNormalized = value & usedBits;
			return nNormalized;
		}

        internal static MqsFrameFlags ToManaged(uint nFlags)
        {
            // Raw bits pass through without normalization. Call Normalize to drop unknown bits.
            MqsFrameFlags result = (MqsFrameFlags)nFlags;
            return result;
        }
        
        internal static uint ToNative(MqsFrameFlags flags)
        {
            // Returns the raw bits as they are.
            return (uint)flags;
        }
	}
}
