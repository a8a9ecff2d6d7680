/*
 * Uploads a loadout with operation code 90. Inject copies the three loadout fields.
 * CreateOperationRequest sends them under keys 43, 97 and 98, plus the text of a bundled client
 * hash resource under key 99.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using UnityEngine;

sealed class UploadLoadoutRequest : PhotonRequestBase, IServiceRequest<ProfileData2>, IUploadLoadoutRequest
{
    ProfileData2 _loadout;

    public UploadLoadoutRequest() : base(StringLookup.Get(-1237759928), StringLookup.Get(-1237797204), 0)
    {}

    public void Inject(ProfileData2 loadout)
    {
        // A fresh object is filled, so reassigning fields on the caller's object after Inject
        // doesn't change what is sent.
        _loadout = new ProfileData2();
        _loadout.ffo = loadout.ffo;
        _loadout.ffp = loadout.ffp;
        _loadout.ffq = loadout.ffq;
    }

    protected override byte GetOperationCode() { return 90; }

    protected override OperationRequest CreateOperationRequest()
    {
        var operationRequest = new OperationRequest();
        operationRequest.OperationCode = GetOperationCode();
        operationRequest.Parameters = new Dictionary<byte, object>();
        operationRequest.Parameters[43] = _loadout.ffo;
        operationRequest.Parameters[97] = _loadout.ffp;
        operationRequest.Parameters[98] = _loadout.ffq;
        operationRequest.Parameters[99] = GetClientHashCode();
		return operationRequest;
    }

    string GetClientHashCode()
    {
        // The resource is loaded on every request. If it is missing or not a TextAsset, an empty
        // string is sent.
        var txt = Resources.Load(StringLookup.Get(-1237744080)) as TextAsset;
        if (txt != null)
        {
            return txt.text.Trim();
        }
        return string.Empty;
    }
}
