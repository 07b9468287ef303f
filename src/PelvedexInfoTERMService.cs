/*
 * Defines two fixed-address services, for the terms-of-service and privacy pages, each with a
 * 5-second timeout value and a retry maximum of 2. RequestInfoUrl and RequestPrivacyUrl in
 * PelvedexRequestManager create them.
 */
using UnityEngine;

public class PelvedexInfoTERMService : PelvedexServicePlatform
{
	protected override string url { get { return "http://www.publisher.example/protocol/site/tos.html"; } }

	protected override float      timeOutSecond   { get { return 5.0f; } }
	protected override int        retryCountMax   { get { return 2; } }
}

public class PelvedexPrivacyGuideTERMService : PelvedexServicePlatform
{
	protected override string url { get { return "http://www.publisher.example/protocol/site/privacy.html"; } }

	protected override float      timeOutSecond   { get { return 5.0f; } }
	protected override int        retryCountMax   { get { return 2; } }
}
