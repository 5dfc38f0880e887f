-- A relation's job (CRMContactRelation.FkfCRMContactJob) is 0 when the person has no position (the campaign
-- session jobs store it so), so the key is not enforced against CRMContactJob.
alter table crmcontactrelation drop constraint if exists fk_crmcontactrelation_crmcontactjob_fkfcrmcontactjob;
