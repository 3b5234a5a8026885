<%@ Application Inherits="TalteLor.ResultsService.WebApiApplication" Language="C#" %>
