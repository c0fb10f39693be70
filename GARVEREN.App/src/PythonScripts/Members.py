# Member actions the export window calls through the Python bridge, on the job the detailing host has open.
import clr
clr.AddReference("DesignData.SDS2")
from DesignData.SDS2.HybridPlugins.Services import SDS2InfoService
from DesignData.SDS2.Model import Member


def DeleteMember(memberNumber):
    job = SDS2InfoService().OpenJob()
    for handle in list(job.Members):
        if Member.Get(handle).Number == int(memberNumber):
            job.Members.Remove(handle)
